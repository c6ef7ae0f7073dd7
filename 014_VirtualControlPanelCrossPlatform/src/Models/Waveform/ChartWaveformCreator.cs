/*
 * Builds the sampled point lists that charts draw for each waveform shape, with times in
 * milliseconds. Each shape method checks the duration range, samples a linear ramp from Start to
 * End, adds the periodic term from SeqencerFunctionHelper, and floors every value at zero.
 * ValidatPoints can then cap values from above. The linear line's point spacing depends on the
 * shared Rated value, which must be set first, while the periodic shapes take MaxPoints evenly
 * spaced samples.
 */
using System;
using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public static class ChartWaveformCreator
    {
        /// <summary>
        /// Sample count for the sine, square, triangle and sawtooth lines, which are spaced
        /// Duration / MaxPoints apart.
        /// </summary>
        private static int MaxPoints = 1000;
        private const double MinDuration = 2;                // 2ms
        private const double MaxDuration = 1.296E+8;// 129600s = 36 hours
        /// <summary>
        /// Points per rated unit of value change on the linear line; see the step calculation in
        /// CreateLinearDrawLine.
        /// </summary>
        private static ulong DeviceResolution = 1000;

        /// <summary>
        /// Size of one rated unit of value change; CreateLinearDrawLine returns null while it is
        /// zero or negative.
        /// </summary>
        public static double Rated { get; set; }

        /// <summary>
        /// Returns a new list in which each value above MaxValue is cut down to MaxValue; times,
        /// order and lower values are kept.
        /// </summary>
        public static IEnumerable<WaveformPoint> ValidatPoints(IEnumerable<WaveformPoint> Points, double MaxValue)
        {
            var points = new List<WaveformPoint>();

            foreach (var p in Points)
            {
                var time = p.Time;
                var value = p.Value;
                if (value > MaxValue) value = MaxValue;

                points.Add(new WaveformPoint(time, value));
            }

            return points;
        }

        public static IEnumerable<WaveformPoint> CreateLinearDrawLine(double Start, double End, ulong Duration)
        {
            var points = new List<WaveformPoint>();

            // This path returns null, whereas an out-of-range duration gives an empty list.
            if (Rated <= 0)
                return null;
            // prepare
            if (ValidareDuration(Duration))
            {
                double t = 0; // time axes

                // Spacing follows the change in value: delta / Rated units, each split into
                // DeviceResolution points. Example: Start 0, End 200, Rated 100, Duration 10000
                // gives units 2 and step 10000 / 2000 = 5, so points fall at 0, 5, ..., 9995. A
                // flat line counts as one unit, and a falling line gets a negative step that
                // Math.Abs turns positive below.
                double delta = End - Start;
                if (delta == 0) delta = Rated;
                var units = delta / Rated;
                var step = Duration / (units * DeviceResolution);

                // create points

                while (t < Duration)
                {
                    var value = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, t);
                    value = ValidatValue(value);
                    points.Add(new WaveformPoint(t, value));
                    t += Math.Abs(step);
                }

                // The loop ends only once t reaches Duration, so this pins the last point at
                // exactly Duration and the line ends on End rather than one step short.
                if (t >= Duration)
                {
                    t = Duration;
                    var value = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, t);
                    value = ValidatValue(value);
                    points.Add(new WaveformPoint(t, value));
                }
                return points;
            }
            return points;
        }

        public static IEnumerable<WaveformPoint> CreateSinDrawLine(double Start, double End, double Amplitude, ulong Duration, double Frequency, double Phase = double.NaN)
        {
            int totalpoints = MaxPoints;
            List<WaveformPoint> points = new List<WaveformPoint>();


            if (ValidareDuration(Duration))
            {
                for (int i = 0; i < totalpoints; i++)
                {
                    // Samples run from 0 to 0.999 * Duration, so the end time itself is not
                    // sampled. Example: Duration 1000 gives times 0, 1, ..., 999.
                    var time = (((double)i / totalpoints)) * Duration;                    
                    // This ramp is taken from the sample index over totalpoints rather than from
                    // time, which gives the same fraction of the way from Start to End.
                    var linear = SeqencerFunctionHelper.GetLinearValue(Start, End, totalpoints, i);
                    var value = SeqencerFunctionHelper.GetSinValue(Amplitude, Frequency, time, Phase);

                    value = linear + value;

                    value = ValidatValue(value);
                    WaveformPoint point = new WaveformPoint(time, value);
                    points.Add(point);
                }
            }
            return points;
        }

        public static IEnumerable<WaveformPoint> CreateSquareLine(double Start, double End, double level, ulong Duration, double Frequency, double DutyCycle, double Phase = double.NaN)
        {
            int totalpoints = MaxPoints;
            List<WaveformPoint> points = new List<WaveformPoint>();

            if (ValidareDuration(Duration))
            {
                for (int i = 0; i < totalpoints; i++)
                {
                    var time = (((double)i / totalpoints)) * Duration;
                    var linear = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, time);
                    var value = SeqencerFunctionHelper.GetSquareValue(level, Frequency, time, DutyCycle, Phase);
                    // The ramp and the periodic term are added and then floored at zero; any upper
                    // cap comes later from ValidatPoints.
                    value = linear + value;
                    value = ValidatValue(value);
                    points.Add(new WaveformPoint(time, value));
                }
            }
            return points;
        }

        public static IEnumerable<WaveformPoint> CreateTriangleLine(double Start, double End, double Amplitude, ulong Duration, double Frequency, double Phase = double.NaN)
        {
            int totalpoints = MaxPoints;
            List<WaveformPoint> points = new List<WaveformPoint>();

            if (ValidareDuration(Duration))
            {
                for (int i = 0; i < totalpoints; i++)
                {
                    var time = (((double)i / totalpoints)) * Duration;
                    var linear = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, time);
                    var values = linear + SeqencerFunctionHelper.GetTriangleValue(Amplitude, Frequency, time, Phase);
                    values = ValidatValue(values);
                    points.Add(new WaveformPoint(time, values));
                }
            }
            return points;
        }

        public static IEnumerable<WaveformPoint> CreateSawtoothLine(double Start, double End, double Amplitude, ulong Duration, double Frequency, double Phase = double.NaN)
        {
            int totalpoints = MaxPoints;
            List<WaveformPoint> points = new List<WaveformPoint>();

            if (ValidareDuration(Duration))
            {
                for (int i = 0; i < totalpoints; i++)
                {
                    var time = (((double)i / totalpoints)) * Duration;
                    var linear = SeqencerFunctionHelper.GetLinearValue(Start, End, Duration, time);
                    var values = SeqencerFunctionHelper.GetSawtoothValue(Amplitude, Frequency, time, Phase) + linear;
                    values = ValidatValue(values);
                    points.Add(new WaveformPoint(time, values));
                }
            }

            return points;

        }

        /// <summary>
        /// Floors negative values at zero and applies no upper limit.
        /// </summary>
        private static double ValidatValue(double value)
        {
            if (value < 0)
                value = 0;

            return value;
        }

        /// <summary>
        /// Accepts durations above MinDuration up to and including MaxDuration, so 2 is rejected
        /// and 3 is accepted. On rejection, callers return an empty list.
        /// </summary>
        private static bool ValidareDuration(ulong Duration)
        {
            if (Duration <= MinDuration)
                return false;

            if (Duration > MaxDuration)
                return false;

            return true;
        }
    }
}
