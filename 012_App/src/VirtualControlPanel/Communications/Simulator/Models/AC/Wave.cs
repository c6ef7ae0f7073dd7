/*
 * Pairs a name with a sequence of point values, neither of which can be changed after
 * construction.
 */
using System.Collections.Generic;

namespace VirtualControlPanel.Communications.Simulator.Models.AC
{
    /// <summary>
    /// Points can be set only from inside this class, through the constructor.
    /// </summary>
    public class Wave
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IEnumerable<double> points;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;
        /// <summary>
        /// This constructor leaves Points null.
        /// </summary>
        public Wave(string name)
        {
            this.Name = name;
        }

        public Wave(string name, IEnumerable<double> points) : this(name)
        {
            // Stores the given sequence reference as it is, so a lazy sequence is evaluated again
            // each time Points is enumerated.
            this.Points = points;
        }

        public IEnumerable<double> Points
        {
            get
            {
                return this.points;
            }
            private set
            {
                this.points = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            private set
            {
                this.name = value;
            }
        }
    }
}
