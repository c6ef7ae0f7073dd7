/*
 * Describes a linear ramp from Start to End over Duration milliseconds. The constructor
 * precomputes chart points through ChartWaveformCreator, and GetValue computes a single point at a
 * given time through RunTimeWaveformCreator.
 */
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class LinearWaveformFunction : IWaveformFunction
    {
        private const string WaveformPropSpliter = "%";

        public LinearWaveformFunction(EWaveformMode Mode, double Start, double End, ulong Duration, double MaxValue = double.NaN)
        {
            this.Mode = Mode;
            this.Start = Start;
            this.End = End;
            this.Duration = Duration;

            // Points stays null when the ramp is nearly flat and Duration is 0, or when
            // ChartWaveformCreator.Rated is not positive; a NaN MaxValue skips the upper cap.
            if (System.Math.Abs(End - Start) > 0.01 || Duration > 0)
            {
                var points = ChartWaveformCreator.CreateLinearDrawLine(this.Start, this.End, this.Duration);

                if (points != null)
                {
                    if (!double.IsNaN(MaxValue)) Points = ChartWaveformCreator.ValidatPoints(points, MaxValue);
                    else Points = points;
                }
            }
        }

        public double Start { get; private set; }
        public double End { get; private set; }
        public ulong Duration { get; private set; }

        public IEnumerable<WaveformPoint> Points { get; private set; }
        public EWaveformFunction Wave => EWaveformFunction.Linear;
        public EWaveformMode Mode { get; private set; }

        /// <summary>
        /// Unlike the chart points, this value is not floored at zero.
        /// </summary>
        public WaveformPoint GetValue(ulong time) => RunTimeWaveformCreator.CreateLinearPoint(Start, End, Duration, time);
        public string WaveName() => "Linear";
    }
}
