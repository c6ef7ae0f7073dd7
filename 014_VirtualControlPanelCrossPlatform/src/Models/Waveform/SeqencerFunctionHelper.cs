/*
 * Pure value functions behind the chart sampling in ChartWaveformCreator. Each shape returns only
 * its periodic term, and the linear ramp is a separate call whose result the caller adds. Every
 * public overload that takes a ulong time forwards to the same double-based internal method, so
 * both time types share one formula. Times are in milliseconds, frequencies in hertz and phases in
 * degrees.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    internal static class SeqencerFunctionHelper
    {
        /// <summary>
        /// Degrees per cycle, and milliseconds per second, used to turn a frequency into a period.
        /// </summary>
        private static double FullPhaseDegree = 360,
                              SecondToMilliSecond = 1000;


        public static double GetSawtoothValue(double Amplitude, double Frequency, ulong time, double Phase) => GetInternalSawtoothValue(Amplitude, Frequency, time, Phase);
        public static double GetSawtoothValue(double Amplitude, double Frequency, double time, double Phase) => GetInternalSawtoothValue(Amplitude, Frequency, time, Phase);

        public static double GetSinValue(double Amplitude, double Frequency, ulong time, double Phase) => GetInternalSinValue(Amplitude, Frequency, time, Phase);
        public static double GetSinValue(double Amplitude, double Frequency, double time, double Phase) => GetInternalSinValue(Amplitude, Frequency, time, Phase);

        public static double GetTriangleValue(double Amplitude, double Frequency, ulong time, double Phase) => GetInternalTriangleValue(Amplitude, Frequency, time, Phase);
        public static double GetTriangleValue(double Amplitude, double Frequency, double time, double Phase) => GetInternalTriangleValue(Amplitude, Frequency, time, Phase);

        public static double GetSquareValue(double Level, double Frequency, ulong Time, double Duty, double Phase) => GetInternalSquareValue(Level, Frequency, Time, Duty, Phase);
        public static double GetSquareValue(double Level, double Frequency, double Time, double Duty, double Phase) => GetInternalSquareValue(Level, Frequency, Time, Duty, Phase);

        public static double GetLinearValue(double Start, double End, ulong Duration, ulong Time) => GetInternalLinearValue(Start, End, Duration, Time);
        public static double GetLinearValue(double Start, double End, double Duration, double Time) => GetInternalLinearValue(Start, End, Duration, Time);

        /// <summary>
        /// Turns degrees into a time offset within Interval. Example: 90 degrees of a 20 ms period
        /// gives 5 ms.
        /// </summary>
        private static double PhaseToTimeOffset(double Phase, double Interval)
        {
            return Phase / FullPhaseDegree * Interval;
        }

        private static double GetInternalLinearValue(double Start, double End, double Duration, double Time)
        {
            // Example: Start 10, End 30, Duration 1000 and Time 500 give 10 + 0.02 * 500 = 20.
            var delta = (End - Start) / Duration;

            return Start + delta * Time;
        }

        private static double GetInternalSawtoothValue(double Amplitude, double Frequency, double time, double Phase)
        {
            double divisor = SecondToMilliSecond / Frequency;
            // A NaN phase means no offset, as in the sine path.
            if (double.IsNaN(Phase)) Phase = 0;
            double periodPhase = PhaseToTimeOffset(Phase, divisor);
            // Same sawtooth formula as RunTimeWaveformCreator: it rises from -Amplitude at each
            // period start to +Amplitude at its end, passing 0 at half a period.
            return (-2 * Amplitude / Math.PI) * Math.Atan(1 / Math.Tan(Math.PI / divisor * (time + periodPhase)));
        }

        private static double GetInternalSinValue(double Amplitude, double Frequency, double time, double Phase)
        {
            double g = 0;// g = phase offset in x/360 (cycles)
            if (!double.IsNaN(Phase))
                g = (Phase / FullPhaseDegree);

            // time is converted to seconds so that Frequency in hertz yields cycles, and the phase
            // adds g cycles. Example: 90 degrees gives g = 0.25, so at time 0 the value is
            // +Amplitude.
            double angle = 2 * Math.PI * (Frequency * (time / SecondToMilliSecond) + g);

            return Amplitude * Math.Sin(angle);
        }

        private static double GetInternalTriangleValue(double Amplitude, double Frequency, double time, double Phase)
        {
            double divisor = SecondToMilliSecond / Frequency;
            if (double.IsNaN(Phase)) Phase = 0;
            double phase = ((Phase / FullPhaseDegree)) * divisor;

            // asin(sin) folds the angle into a triangle between ±Amplitude, peaking a quarter
            // period after the shifted start.
            return (2 * Amplitude / Math.PI) * Math.Asin(Math.Sin(2 * Math.PI / divisor * (time + phase)));
        }

        private static double GetInternalSquareValue(double Level, double Frequency, double Time, double Duty, double Phase)
        {
            double period = SecondToMilliSecond / Frequency;
            double dutysection = period * Duty;
            if (double.IsNaN(Phase)) Phase = 0;
            double periodPhase = PhaseToTimeOffset(Phase, period);
            // Same period split as RunTimeWaveformCreator.GetSquarePoint: the position in the
            // period plus the phase, wrapped once, is compared with period * Duty. Example: 25 Hz
            // gives a 40 ms period, and Duty 0.25 makes the first 10 ms +Level and the rest
            // -Level.
            ulong fullQuantity = (ulong)(Time / period);
            double fractional = Time - fullQuantity * period;

            fractional += periodPhase;
            if (fractional > period)
                fractional -= period;

            if (fractional < dutysection)
                return Level;
            else
                return -Level;
        }
    }
}
