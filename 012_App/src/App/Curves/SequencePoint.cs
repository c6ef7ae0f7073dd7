/*
 * Time and value pair for the current step; the runner uses the time, in seconds, as its next
 * timer interval and raises the value as a step.
 */
using System.Diagnostics;

namespace App.Curves
{
    internal class SequencePoint
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _valuePoint;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _timePoint;

        public SequencePoint(double time, double valuePoint)
        {
            _valuePoint = valuePoint;
            _timePoint = time;
        }

        public double GetValue() => _valuePoint;

        public double GetTime() => _timePoint;
    }
}
