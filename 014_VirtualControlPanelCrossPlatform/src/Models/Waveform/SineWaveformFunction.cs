/*
 * Holds the settings of a sine wave added to a linear ramp from Start to End. The constructor
 * samples 1000-point chart data through ChartWaveformCreator.CreateSinDrawLine and caps it at
 * MaxValue unless that is NaN. GetValue computes a single value at a time in milliseconds through
 * RunTimeWaveformCreator. Both paths floor results at zero.
 */
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class SineWaveformFunction : IWaveformFunction
    {
        public SineWaveformFunction(EWaveformMode Mode, double Start, double End,
                                    double Amplitude, ulong Duration, double Frequency,
                                    double Phase = double.NaN, double MaxValue = double.NaN)
        {
            this.Mode = Mode;
            this.Start = Start;
            this.End = End;
            this.Amplitude = Amplitude;
            this.Duration = Duration;
            this.Frequency = Frequency;
            this.Phase = Phase;

            var points = ChartWaveformCreator.CreateSinDrawLine(Start, End, Amplitude, Duration, Frequency, Phase);

            if (points != null)
            {
                if (!double.IsNaN(MaxValue)) Points = ChartWaveformCreator.ValidatPoints(points, MaxValue);
                else Points = points;
            }
        }

        public double Start { get; private set; }
        public double End { get; private set; }
        public double Amplitude { get; private set; }
        public ulong Duration { get; private set; }
        public double Frequency { get; private set; }
        public double Phase { get; private set; }
        public EWaveformMode Mode { get; private set; }

        public IEnumerable<WaveformPoint> Points { get; private set; }
        public EWaveformFunction Wave => EWaveformFunction.Sine;

        /// <summary>
        /// Callers using the interface reach the same Duration as the public property.
        /// </summary>
        ulong IWaveformFunction.Duration => Duration;

        public string WaveName() => "Sine";
        /// <summary>
        /// Phase is in degrees and NaN means none; the ramp keeps extrapolating past Duration.
        /// </summary>
        public WaveformPoint GetValue(ulong time) => RunTimeWaveformCreator.CreateSinPoint(Start, End, Amplitude, Duration, Frequency, time, Phase);
    }
}
