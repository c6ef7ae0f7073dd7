/*
 * Holds the settings of a square wave that switches between +Amplitude and -Amplitude around a
 * linear ramp from Start to End. The constructor samples chart points through
 * ChartWaveformCreator.CreateSquareLine, capped at MaxValue unless that is NaN. GetValue computes
 * one value at a millisecond time through RunTimeWaveformCreator, and both paths floor the sum at
 * zero.
 */
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class SquareWaveformFunction : IWaveformFunction
    {
        private const string WaveformPropSpliter = "%";

        public SquareWaveformFunction(EWaveformMode Mode, double Start, double End,
                                      double Amplitude, ulong Duration, double Frequency,
                                      double DutyCycle, double Phase = double.NaN, double MaxValue = double.NaN)
        {
            this.Mode = Mode;
            this.Start = Start;
            this.End = End;
            this.Amplitude = Amplitude;
            this.Frequency = Frequency;
            this.Duration = Duration;
            // DutyCycle is multiplied by the period, so it is a fraction rather than a percentage:
            // 0.5 gives equal high and low halves.
            this.DutyCycle = DutyCycle;
            this.Phase = Phase;

            var points = ChartWaveformCreator.CreateSquareLine(Start, End, Amplitude, Duration, Frequency, DutyCycle, Phase);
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
        public double DutyCycle { get; private set; }
        public double Phase { get; private set; }
        public EWaveformMode Mode { get; private set; }

        ulong IWaveformFunction.Duration => Duration;
        public EWaveformFunction Wave => EWaveformFunction.Square;
        public System.Collections.Generic.IEnumerable<WaveformPoint> Points { get; private set; }

        /// <summary>
        /// Amplitude is passed as the square level, so it is the swing above and below the ramp.
        /// </summary>
        public WaveformPoint GetValue(ulong time) => RunTimeWaveformCreator.CreateSquarePoint(Start, End, Amplitude, Duration, Frequency, DutyCycle, time, Phase);
        public string WaveName() => "Square";
    }
}
