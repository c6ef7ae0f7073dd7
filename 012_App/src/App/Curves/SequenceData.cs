/*
 * Holds the points, repeat flag and cycle count a sequence runner plays. The points are stored as
 * given, so a lazy sequence is re-enumerated each time the runner counts or indexes it.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Curves
{
    internal class SequenceData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<ValuePoint> _points;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isRepeating;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _cycleCount;

        public SequenceData(IEnumerable<ValuePoint> points, bool isRepeating, int cycleCount)
        {
            _points = points;
            _isRepeating = isRepeating;
            _cycleCount = cycleCount;
        }

        public IEnumerable<ValuePoint> GetPoints() => _points;

        public bool IsRepeating() => _isRepeating;

        /// <summary>
        /// The runner stops once its completed passes equal this count.
        /// </summary>
        public int GetCycleCount() => _cycleCount;
    }
}
