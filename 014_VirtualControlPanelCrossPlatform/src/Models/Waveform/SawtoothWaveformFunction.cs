/*
 * Holds the settings of a sawtooth riding on a linear ramp. The constructor stores them and
 * samples chart points through ChartWaveformCreator.CreateSawtoothLine, capping values at MaxValue
 * unless it is NaN. GetValue instead computes a single value at a time in milliseconds through
 * RunTimeWaveformCreator, using the same stored settings.
 */
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public class SawtoothWaveformFunction : IWaveformFunction
    {
        public SawtoothWaveformFunction(EWaveformMode Mode, double Start, double End,
                                        double Amplitude, ulong Duration, double Frequency,
                                        double Phase = double.NaN, double MaxValue = double.NaN)
        {
            this.End = End;
            this.Mode = Mode;
            this.Start = Start;
            this.Duration = Duration;
            this.Amplitude = Amplitude;
            this.Phase = Phase;
            this.Frequency = Frequency;

            // An out-of-range Duration gives an empty point list rather than null.
            var points = ChartWaveformCreator.CreateSawtoothLine(Start, End, Amplitude, Duration, Frequency, Phase);

            if (points != null)
            {
                if (!double.IsNaN(MaxValue)) Points = ChartWaveformCreator.ValidatPoints(points, MaxValue);
                else Points = points;
            }
        }

        public double Start { get; private set; }
        public double End { get; private set; }
        public double Frequency { get; private set; }
        public ulong Duration { get; private set; }
        public double Phase { get; private set; }
        public double Amplitude { get; private set; }
        public EWaveformMode Mode { get; private set; }
        public EWaveformFunction Wave => EWaveformFunction.Sawtooth;
        public IEnumerable<WaveformPoint> Points { get; private set; }

        /// <summary>
        /// Time is in milliseconds; Phase is in degrees, and NaN means no offset.
        /// </summary>
        public WaveformPoint GetValue(ulong time) => RunTimeWaveformCreator.CreateSawtoothPoint(Start, End, Amplitude, Duration, Frequency, time, Phase);
        public string WaveName() => "Sawtooth";
    }
}
