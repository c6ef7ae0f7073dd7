using System.Collections.Generic;
using System.Diagnostics;

namespace VirtualControlPanel.Communications.Simulator.Sequencer
{
    /// <summary>
    /// Sequencer cell is a cell present in a sequencer table active.
    /// </summary>
    public class SequencerCell
    {
        #region Privates Fields

        /// <summary>
        /// Voltage/Current points for a sequencer to execute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<double> _valuePoints;

        /// <summary>
        /// Fixed time in seconds or list time to execute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<double> _timePoints;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _CellNumber;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SequencerCell"/> class.
        /// </summary>
        /// <param name="cellNumber"><see cref="int"/></param>
        public SequencerCell(int cellNumber)
        {
            // A cell starts with no list or wave mode and no output mode chosen.
            CellNumber = cellNumber;
            NoneMode = true;
            VoltageMode = false;
            CurrentMode = false;
            ListMode = false;
            WaveMode = false;
        }
        /// <summary>
        /// Gets or sets Voltage/Current points for a sequencer to execute.
        /// </summary>
        public IEnumerable<double> ValuePoints
        {
            get => _valuePoints;
            set => _valuePoints = value;
        }

        /// <summary>
        /// Gets or sets Fixed time in seconds or list time to execute.. 
        /// </summary>
        public IEnumerable<double> TimePoints
        {
            get => _timePoints;
            set => _timePoints = value;
        }

        /// <summary>
        /// Gets a cell number.
        /// </summary>
        public int CellNumber
        {
            get => _CellNumber;
            private set => _CellNumber = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _VoltageMode;
        /// <summary>
        /// Changes output sequencer mode.
        /// True = Voltage / False = Current.
        /// </summary>
        /// <remarks>
        /// Output always be on Voltage or Current mode.
        /// </remarks>
        public bool VoltageMode
        {
            get
            {
                return _VoltageMode;
            }
            set
            {
                // Setting true clears CurrentMode; setting false leaves both modes off.
                _VoltageMode = value;
                if (value)
                    CurrentMode = false;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _CurrentMode;
        public bool CurrentMode
        {
            get
            {
                return _CurrentMode;
            }
            set
            {
                // Mirrors VoltageMode so at most one output mode is true.
                _CurrentMode = value;
                if (value)
                    VoltageMode = false;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ListMode;
        public bool ListMode
        {
            get
            {
                return _ListMode;
            }
            set
            {
                // List, wave and none are kept mutually exclusive: setting any true clears the
                // other two.
                _ListMode = value;
                if (value)
                {
                    WaveMode = false;
                    NoneMode = false;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _WaveMode;
        public bool WaveMode
        {
            get
            {
                return _WaveMode;
            }
            set
            {
                _WaveMode = value;
                if (value)
                {
                    ListMode = false;
                    NoneMode = false;
                }
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _NoneMode;
        public bool NoneMode
        {
            get
            {
                return _NoneMode;
            }
            set
            {
                // Setting false leaves all three flags off; nothing restores a default.
                _NoneMode = value;
                if (value)
                {
                    ListMode = false;
                    WaveMode = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the step mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _StepMode = null;
        public string StepMode
        {
            get => _StepMode;
            set => _StepMode = value;
        }

        /// <summary>
        /// Gets or sets the counter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Counter = 1;
        public int Counter
        {
            get => _Counter;
            set => _Counter = value;
        }

        /// <summary>
        /// Gets or sets the loop sequencer mode is enable.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Continuous = false;
        /// <summary>
        /// If true loop will be infinite.
        /// </summary>
        public bool Continuous
        {
            get => _Continuous;
            set => _Continuous = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _TriggerDelay = 0;
        public int TriggerDelay
        {
            get => _TriggerDelay;
            set => _TriggerDelay = value;
        }
    }
}
