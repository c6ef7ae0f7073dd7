using System;

namespace VirtualControlPanel.CrossPlatform.Services.RealTimeChart
{
    /// <summary>
    /// This class hold a single point left for drawing with the flags which indicates when the point is removed
    /// </summary>
    internal class SuperPoint
    {
        /// <summary>
        /// New points start kept at the 100 ms and 1 s levels only; the minute and hour flags start
        /// false and must be set explicitly for a point to survive longer.
        /// </summary>
        public SuperPoint(double value)
        {
            // Local time, not UTC, so comparisons against this stamp must also use local time.
            TimeStamp = DateTime.Now;
            Value = value;
            IsHundredMillePoint = true;
            IsSeconedPoint = true;
            IsMinutePoint = false;
            IsHourPoint = false;
        }

        /// <summary>
        /// Indicate that this point should not be removed for 100 ms
        /// </summary>
        public bool IsHundredMillePoint { get; set; }

        /// <summary>
        /// Indicate that this point should not be removed for 1 sec
        /// </summary>
        public bool IsSeconedPoint { get; set; }

        /// <summary>
        /// Indicate that this point should not be removed for 1 min
        /// </summary>
        public bool IsMinutePoint { get; set; }

        /// <summary>
        /// Indicate that this point should not be removed for 1 hour
        /// </summary>
        public bool IsHourPoint { get; set; }
        public double Value { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
