using System;
using System.Collections.Generic;
using System.Linq;

namespace VirtualControlPanel.CrossPlatform.Services.WavefornTable
{
    /// <summary>
    /// This class consumes parameters and validator variables from the presenter layer and returns
    /// respective formatted data organized on a list that has as many indexs as estipulated by the presenter layer.
    /// </summary>
    public class WaveformTableService : IWaveformTableService
    {
        private const int BiggestNumberWith2Digits = 99;
        private const int NumberOfDigitsAfterPeriod = 2;
        /// <summary>
        /// This stays null until Initialize is called, and every other member dereferences it.
        /// </summary>
        private WaveformRepository waveformRepository;
        private readonly char[] DecinalPointSpliter = new char[] { '.' };

        public int Length => waveformRepository.Length;

        public WaveformTableService()
        {
           
        }

        /// <summary>
        /// Sets the maximum capacity of the data table. 
        /// </summary>
        /// <param name="Length">Maximum amount of lines with points</param>
        public void Initialize(int Length)
        {
            waveformRepository = new WaveformRepository(Length);
        }

        /// <summary>
        /// Translate the instruction to remove respective point from the waveform's data table.
        /// </summary>
        /// <param name="index">The index that user wants to erase</param>
        public void RemoveRow(int index)
        {
            waveformRepository.RemoveRow(index);
        }

        /// <summary>
        /// Returns the waveform points with the respective time separation on a List.
        /// </summary>
        /// <returns>List of waveform points with time separation</returns>
        private IEnumerable<TablePoint> GetListInternal(IEnumerable<TablePoint> points)
        {
            var listToReturn = new List<TablePoint>();
            var timeDisplacement = 0.0;
            for (int i = 0; i < points.Count(); i++)
            {
                var item = points.ElementAt(i);
                if (item != null && double.IsNaN(item.X) == false && double.IsNaN(item.Y) == false)
                {
                    // The check uses the raw position i, not the count of added points. If row 0
                    // is empty, the first valid row still gets a leading point at time 0.
                    if (i != 0)
                    {
                        listToReturn.Add(new TablePoint(timeDisplacement, item.Y));
                    }

                    var time = item.X;
                    timeDisplacement += time;
                    listToReturn.Add(new TablePoint(timeDisplacement, item.Y));
                }
            }

            // A single point cannot draw a curve, so empty and one-point results both come back as
            // an empty list.
            if (listToReturn.Count <= 1)
            {
                return new List<TablePoint>();
            }

            return listToReturn;
        }

        /// <summary>
        /// Returns the waveform points with the respective time separation on a List.
        /// </summary>
        /// <returns>List of waveform points with time separation</returns>
        public IEnumerable<TablePoint> GetList(IEnumerable<TablePoint> points)
        {
            return GetListInternal(points);
        }

        /// <summary>
        /// Returns the waveform points with the respective time separation on a List.
        /// </summary>
        /// <returns>List of waveform points with time separation</returns>
        public IEnumerable<TablePoint> GetList()
        {
            return GetListInternal(waveformRepository.Table);
        }

        /// <summary>
        /// Gets the waveform points on a list
        /// </summary>
        /// <returns>List of waveform points</returns>
        private IEnumerable<TablePoint> GetWaveInternal(IEnumerable<TablePoint> points)
        {
            var listToReturn = new List<TablePoint>();
            var timeDisplacement = 0.0;
            foreach (var item in points)
            {
                if (item != null && double.IsNaN(item.X) == false && double.IsNaN(item.Y) == false)
                {
                    var time = item.X; 
                    timeDisplacement += time;
                    listToReturn.Add(new TablePoint(timeDisplacement, item.Y));
                }
            }

            if (listToReturn.Count <= 1)
            {
                return new List<TablePoint>();
            }

            return listToReturn;
        }

        /// <summary>
        /// Gets the waveform points on a list
        /// </summary>
        /// <returns>List of waveform points</returns>
        public IEnumerable<TablePoint> GetWave(IEnumerable<TablePoint> points)
        {
          return GetWaveInternal(points);
        }

        /// <summary>
        /// Gets the waveform points on a list
        /// </summary>
        /// <returns>List of waveform points</returns>
        public IEnumerable<TablePoint> GetWave()
        {
            return GetWaveInternal(waveformRepository.Table);
        }


        /// <summary>
        /// Verifies if user input on specific index stands within the limits of the time and parameter value, then it is added/updated on the data table
        /// </summary>
        /// <param name="parameter">User input on the Parameter column</param>
        /// <param name="time">User input on the Time column</param>
        /// <param name="index">Index of the respective line</param>
        /// <param name="MaxParameter">The upper boundary that the columm "Parameter" can access</param>
        /// <param name="MinParameter">The lowest boundary that the columm "Parameter" can access</param>
        /// <param name="MaxTime">The upper  boundary that the columm "Time" can access</param>
        /// <param name="MinTime">The lowest boundary that the columm "Time" can access </param>
        public TablePoint HandlePoint(string parameter, string time, string index, double MaxParameter, double MinParameter, double MaxTime, double MinTime)
        {
            // A field that fails to parse or falls outside its limits stays NaN. The row is still
            // written, so a bad field clears what was stored there before.
            var point = new TablePoint(double.NaN, double.NaN);
            if (parameter != null && parameter != string.Empty && double.TryParse(parameter, out var tempParameter) && tempParameter >= MinParameter && tempParameter <= MaxParameter)
            {
                {
                    point.Y = tempParameter;
                    // Rounds to two decimals only when the text after the dot parses as an integer
                    // above 99. For example, "1.234" becomes 1.23, but "1.099" passes the test
                    // (99) and stays 1.099.
                    var numbersOnVec = parameter.Split(DecinalPointSpliter);
                    if (numbersOnVec.Length > 1)
                    {
                        if (int.TryParse(numbersOnVec[1], out var fractionPart))
                        {
                            if (fractionPart > BiggestNumberWith2Digits)
                            {
                                point.Y = Math.Round(tempParameter, NumberOfDigitsAfterPeriod);
                            }
                        }
                        else
                        {
                            point.Y = tempParameter;
                        }
                    }
                }
            }

            if (time != null && time != string.Empty && double.TryParse(time, out var tempTime) && tempTime >= MinTime && tempTime <= MaxTime)
            {
                point.X = tempTime;
                var numbersOnVec = time.Split(DecinalPointSpliter);
                if (numbersOnVec.Length > 1)
                {
                    if (int.TryParse(numbersOnVec[1], out int fractionPart))
                    {
                        if (fractionPart > BiggestNumberWith2Digits)
                        {
                            point.X = Math.Round(tempTime, NumberOfDigitsAfterPeriod);
                        }
                    }
                    else
                    {
                        point.X = tempTime;
                    }
                }
            }

            // Order matters: the point is stored before it is returned, and AddRow takes the
            // parameter before the time.
            waveformRepository.AddRow(point.Y, point.X, index);

            return point;
        }

        /// <summary>
        /// Check if the sequence this table stands for is valid
        /// </summary>
        /// <param name="MaxParameter">The upper boundary that the columm "Parameter" can access</param>
        /// <param name="MinParameter">The lowest boundary that the columm "Parameter" can access</param>
        /// <param name="MaxTime">The upper boundary that the columm "Time" can access</param>
        /// <param name="MinTime">The lowest boundary that the columm "Time" can access </param>
        /// <returns>True if valid, False if invalid</returns>
        public bool IsSequenceValid(double MaxParameter, double MinParameter, double MaxTime, double MinTime)
        {
            var points = waveformRepository.Table;
            foreach (var point in points)
            {
                // A row where exactly one field is NaN means HandlePoint rejected one of the two
                // fields.
                if (double.IsNaN(point.X) != double.IsNaN(point.Y)) // Witch means there is a some problem (eg: there's a parameter value without time) 
                {
                    return false;
                }

                if (double.IsNaN(point.X) && double.IsNaN(point.Y)) // To allow empty data_table inputs
                {
                    continue;
                }

                if (!(point.Y <= MaxParameter && point.Y >= MinParameter && point.X <= MaxTime && point.X >= MinTime))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Revalidates the all points of data table based on the Maximum, Minimum limits of Time and Parameter. If a value doesn´t fit the respective limits it´s aborted 
        /// and not included on the new array.
        /// </summary>
        /// <param name="MaxParameter">The upper boundary that the columm "Parameter" can access</param>
        /// <param name="MinParameter">The lowest boundary that the columm "Parameter" can access</param>
        /// <param name="MaxTime">The upper  boundary that the columm "Time" can access</param>
        /// <param name="MinTime">The lowest boundary that the columm "Time" can access </param>
        public void CleanByRange(double MaxParameter, double MinParameter, double MaxTime, double MinTime)
        {
            // This keeps the old list, because Initialize replaces the repository and HandlePoint
            // then fills the new one.
            var Table = waveformRepository.Table;
            Initialize(waveformRepository.Length);
            int i = 0;//Indicates the Index
            foreach (var line in Table)
            {
                i += 1;
                // Sends the values back through text parsing. Points now outside the limits become
                // NaN, and NaN text also parses as NaN, which then fails the range check and stays
                // NaN. The index i starts at 1 to match AddRow.
                HandlePoint(line.Y.ToString(), line.X.ToString(), i.ToString(), MaxParameter, MinParameter, MaxTime, MinTime);
            }
        }
    }

}
