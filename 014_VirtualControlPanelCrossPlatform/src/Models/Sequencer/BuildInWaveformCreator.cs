/*
 * Builds 100-sample preview curves for the built-in waveform shapes. Each Create method gets a
 * step width from GetTimeDelta and evaluates a linear ramp from Start to End at each sample time.
 * Except for the linear shape, it adds the shape value from SeqencerFunctionHelper and clamps
 * negatives to zero. Every point stores the step width as its time, not the sample time. When the
 * duration is out of range no points are made, and ValidateList turns the empty list into null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Models.Waveform;

namespace VirtualControlPanel.CrossPlatform.Models.Sequencer
{
    public static class BuildInWaveformCreator
    {
        const double MinInterval = 1;
        const double MaxInterval = 129600000;
        const double MinDuration = 2;
        const double MaxDuration = 129600000;
        /// <summary>
        /// Number of samples per curve; GetTimeDelta divides by a literal 100, so changing this
        /// alone changes the sample count but not the spacing.
        /// </summary>
        const int MaxPoints = 100;
        
        public static IEnumerable<WaveformPoint> CreateSinPoint(double Start, double End, double Amplitude, ulong Duration, double Frequency, double Phase = Double.NaN)
        {
            List<WaveformPoint> waveformPoints = new List<WaveformPoint>();
            var deltaTime = GetTimeDelta(Duration);
            if (!Double.IsNaN(deltaTime))
            {
                for (int i = 0; i < MaxPoints; i++)
                {
                    // Sample time is truncated to whole units for the helpers: with a step of 2.5,
                    // sample 3 lands at 7.5 and is evaluated at 7.
                    var time = deltaTime * i;
                    var startValue = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, (ulong)time);
                    var sinValue = SeqencerFunctionHelper.GetSinValue(Amplitude, Frequency, (ulong)time, Phase);
                    var value = startValue + sinValue;
                    value = ValidatValue(value);
                    // The first constructor argument is the step width, so consumers get
                    // equal-width segments rather than absolute times.
                    waveformPoints.Add(new WaveformPoint(deltaTime, value));
                }
            }
            return ValidateList(waveformPoints);
        }

        public static IEnumerable<WaveformPoint> CreateSawtoothPoint(double Start, double End, double Amplitude, ulong Duration, double Frequency, double Phase = Double.NaN)
        {
            List<WaveformPoint> waveformPoints = new List<WaveformPoint>();
            var deltaTime = GetTimeDelta(Duration);
            if (!Double.IsNaN(deltaTime))
            {
                for (int i = 0; i < MaxPoints; i++)
                {
                    var time = deltaTime * i;
                    var startValue = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, (ulong)time);
                    var sawtoothValue = SeqencerFunctionHelper.GetSawtoothValue(Amplitude, Frequency, (ulong)time, Phase);
                    var value = startValue + sawtoothValue;
                    value = ValidatValue(value);
                    waveformPoints.Add(new WaveformPoint(deltaTime, value));
                }
            }
            return ValidateList(waveformPoints);
        }

        public static IEnumerable<WaveformPoint> CreateTrianglePoint(double Start, double End, double Amplitude, ulong Duration, double Frequency, double Phase = Double.NaN)
        {
            List<WaveformPoint> waveformPoints = new List<WaveformPoint>();
            var deltaTime = GetTimeDelta(Duration);
            if (!Double.IsNaN(deltaTime))
            {
                for (int i = 0; i < MaxPoints; i++)
                {
                    var time = deltaTime * i;
                    var startValue = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, (ulong)time);
                    var triangleValue = SeqencerFunctionHelper.GetTriangleValue(Amplitude, Frequency, (ulong)time, Phase);
                    var value = startValue + triangleValue;
                    value = ValidatValue(value);
                    waveformPoints.Add(new WaveformPoint(deltaTime, value));
                }
            }
            return ValidateList(waveformPoints);
        }

        public static IEnumerable<WaveformPoint> CreateLinearPoint(double Start, double End, ulong Duration)
        {
            List<WaveformPoint> waveformPoints = new List<WaveformPoint>();
            var deltaTime = GetTimeDelta(Duration);
            if (!Double.IsNaN(deltaTime))
            {
                for (int i = 0; i < MaxPoints; i++)
                {
                    var time = deltaTime * i;
                    // Unlike the other shapes, the ramp value is not passed through ValidatValue,
                    // so a negative Start or End stays negative.
                    var value = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, (ulong)time);
                    waveformPoints.Add(new WaveformPoint(deltaTime, value));
                }
            }
            return ValidateList(waveformPoints);
        }

        public static IEnumerable<WaveformPoint> CreateSquarePoint(double Start, double End, double level, ulong Duration, double Frequency, double DutyCycle, double Phase = Double.NaN)
        {
            List<WaveformPoint> waveformPoints = new List<WaveformPoint>();
            var deltaTime = GetTimeDelta(Duration);
            if (!Double.IsNaN(deltaTime))
            {
                for (int i = 0; i < MaxPoints; i++)
                {
                    var time = deltaTime * i;
                    var startValue = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, (ulong)time);
                    // level plays the role of the amplitude, and DutyCycle is handed straight to
                    // the helper.
                    var squareValue = SeqencerFunctionHelper.GetSquareValue(level, Frequency, (ulong)time, DutyCycle, Phase);
                    var value = startValue + squareValue;
                    value = ValidatValue(value);
                    waveformPoints.Add(new WaveformPoint(deltaTime, value));
                }
            }
            return ValidateList(waveformPoints);
        }

        /// <summary>
        /// Returns NaN for durations of 2 or less or above 129600000, which makes the callers skip
        /// sampling. Otherwise the step is Duration/100, raised to at least 1. Duration 1000 gives
        /// 10, with samples at 0 to 990. Duration 50 gives 0.5, which is raised to 1, so the
        /// samples run from 0 to 99.
        /// </summary>
        private static double GetTimeDelta(ulong Duration)
        {
            if (Duration <= MinDuration)
            {
                return Double.NaN;
            }
            else if (Duration > MaxDuration)
            {
                return Double.NaN;
            }
            double delataTime = Duration / 100.0;
            if (delataTime < MinInterval)
                delataTime = MinInterval;
            else if (delataTime > MaxInterval)
                delataTime = MaxInterval;
            return delataTime;
        }

        /// <summary>
        /// Clamps a sample to be non-negative: -0.3 becomes 0, and 4.2 stays 4.2.
        /// </summary>
        static double ValidatValue(double value) 
        {
            if (value < 0) 
            {
                value = 0;
            }
            return value;        
        }

        private static bool IsTimeExceed(double CurrentTime, ulong Duration) =>
            CurrentTime > Duration;

        /// <summary>
        /// Returns null for a null list or one with fewer than two points. Since the loops add
        /// either no points or 100, null here means the duration was rejected.
        /// </summary>
        static IEnumerable<WaveformPoint> ValidateList(IEnumerable<WaveformPoint> waveformPoints)
        {
            if (waveformPoints == null) return null;
            if(waveformPoints.Count() <= 1) return null;
            return waveformPoints;
        }
    }
}
