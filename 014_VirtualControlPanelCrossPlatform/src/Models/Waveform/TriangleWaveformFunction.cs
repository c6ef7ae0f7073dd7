/*
 * Holds the settings of a triangle wave of ±Amplitude added to a linear ramp from Start to End.
 * The constructor samples chart points through ChartWaveformCreator.CreateTriangleLine, capped at
 * MaxValue unless that is NaN. GetValue computes one value at a millisecond time through
 * RunTimeWaveformCreator, and both paths floor the sum at zero.
 */
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class TriangleWaveformFunction : IWaveformFunction
    {
        public TriangleWaveformFunction(EWaveformMode Mode, double Start, double End,
                                        double Amplitude, ulong Duration, double Frequency,
                                        double Phase = double.NaN, double MaxValue = double.NaN)
        {
            this.Mode = Mode;
            this.Start = Start;
            this.End = End;
            this.Frequency = Frequency;
            this.Amplitude = Amplitude;
            this.Duration = Duration;
            this.Phase = Phase;

            // An out-of-range Duration leaves Points as an empty list.
            var points = ChartWaveformCreator.CreateTriangleLine(Start, End, Amplitude, Duration, Frequency, Phase);

            if (points != null)
            {
                if (!double.IsNaN(MaxValue)) Points = ChartWaveformCreator.ValidatPoints(points, MaxValue);
                else Points = points;
            }
        }

        public double Start { get; private set; }
        public double End { get; private set; }
        public double Amplitude { get; private set; }
        public double Frequency { get; private set; }
        public ulong Duration { get; private set; }
        public double Phase { get; private set; }
        public EWaveformMode Mode { get; private set; }

        ulong IWaveformFunction.Duration => Duration;
        public EWaveformFunction Wave => EWaveformFunction.Triangle;
        public IEnumerable<WaveformPoint> Points { get; private set; }

        /// <summary>
        /// Phase is in degrees and shifts the wave by that fraction of a period; NaN means no
        /// shift.
        /// </summary>
        public WaveformPoint GetValue(ulong time) => RunTimeWaveformCreator.CreateTrianglePoint(Start, End, Amplitude, Duration, Frequency, time, Phase);
        public string WaveName() => "Triangle";
    }
}
