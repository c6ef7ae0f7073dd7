using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Services.WavefornTable
{
    /// <summary>
    /// Abstraction of the waveform table structure for better encapsulation
    /// </summary>
    internal class WaveformRepository
    {
        /// <summary>
        /// Every slot starts as a NaN/NaN point, which means empty to every reader, so the table
        /// always holds exactly Length entries.
        /// </summary>
        public WaveformRepository(int Length)
        {
            this.Length = Length;
            WaveformListTable = new List<TablePoint>(Length);
            for (int i = 0; i < Length; i++)
            {
                WaveformListTable.Add(new TablePoint(double.NaN, double.NaN));
            }
        }

        /// <summary>
        /// The Capacity of the Data Table (amount of all possible points)
        /// </summary>
        public int Length { get;private set; }

        /// <summary>
        /// List of the waveform points in the Data Table
        /// </summary>
        private readonly List<TablePoint> WaveformListTable;

        /// <summary>
        /// All points in the Data Table
        /// </summary>
        public IReadOnlyList<TablePoint> Table { get { return WaveformListTable; } }

        /// <summary>
        /// The index is 1-based text: "1" writes slot 0. Text that is not a number is ignored,
        /// while "0" or a value above Length throws ArgumentOutOfRangeException.
        /// </summary>
        public void AddRow(double parameter, double time, string index)
        {
            if (int.TryParse(index, out int intIndex))
            {
                WaveformListTable[intIndex - 1] = new TablePoint(time, parameter);
            }
        }

        /// <summary>
        /// Unlike AddRow, this index is 0-based. The slot is reset to empty rather than removed, so
        /// the positions of the other rows never shift.
        /// </summary>
        public void RemoveRow(int index)
        {
            WaveformListTable[index] = new TablePoint(double.NaN,double.NaN);
        }
    }
}
