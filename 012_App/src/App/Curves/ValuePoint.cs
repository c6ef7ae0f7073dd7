using System.Diagnostics;

namespace App.Curves
{

    /// <summary>
    /// One set-point: a value to reach and the time in seconds to spend on it.
    /// </summary>
    internal class ValuePoint
    {
        /// <summary>
        /// Value of the point.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _valuePoint;

        /// <summary>
        /// Time of the point.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _timePoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValuePoint"/> class.
        /// </summary>
        /// <param name="timePoint">The time point.</param>
        /// <param name="valuePoint">The value point.</param>
        public ValuePoint(double timePoint, double valuePoint)
        {
            // Constructor order is time then value, the reverse of the field order.
            _valuePoint = valuePoint;
            _timePoint = timePoint;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>The <see cref="double"/></returns>
        public double GetValue() => _valuePoint;

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <returns>The <see cref="double"/></returns>
        public double GetTime() => _timePoint;
    }

}
