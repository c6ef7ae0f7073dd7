/*
 * Computes one waveform value at a given time in milliseconds, for use while a waveform runs. Each
 * shape adds its periodic term to a linear ramp from CreateLinearPointInternal and floors the sum
 * at zero, while the linear point on its own is not floored. Phase is given in degrees, and NaN
 * means no phase offset.
 */
using System;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    internal static class RunTimeWaveformCreator
    {
        private static double FullPhaseDgree = 360;
        private static double SecondToMilliSecond = 1000;
        private static double MilliSecondToSecond = 0.001;

        public static WaveformPoint CreateSinPoint(double Start, double End, double Amplitude, ulong Duration, double Frequency, ulong Time, double Phase = double.NaN)
        {
            var linear = CreateLinearPointInternal(Start, End, Duration, Time);
            double f = Frequency, g; // g = phase offset in x/360 (cycles)
            if (!double.IsNaN(Phase))
                g = Phase / FullPhaseDgree;
            else
                g = 0;
            // Example: f = 50 Hz, Time = 5 ms and no phase give an angle of 2π * 0.25, so the
            // value is the ramp plus Amplitude.
            double angle = 2 * Math.PI * (f * (Time * MilliSecondToSecond) + g);
            var value = linear.Value + Amplitude * Math.Sin(angle);
            if (value < 0) value = 0;

            return new WaveformPoint(Time, value);
        }

        public static WaveformPoint CreateSawtoothPoint(double Start, double End, double Amplitude, ulong Duration, double Frequency, ulong Time, double Phase = double.NaN)
        {
            var linear = CreateLinearPointInternal(Start, End, Duration, Time);
            var saw = GetSawtoothPoint(Amplitude, Frequency, Time, Phase);
            var value = linear.Value + saw.Value;
            if (value < 0) value = 0;

            return new WaveformPoint(Time, value);
        }

        private static WaveformPoint GetSawtoothPoint(double Amplitude, double Frequency, ulong time, double Phase)
        {
            // divisor is the period in milliseconds, for example 20 for 50 Hz.
            double divisor = SecondToMilliSecond / Frequency;
            // The degree phase is turned into a time shift in ms; a NaN phase means no offset.
            if (double.IsNaN(Phase)) Phase = 0;
            Phase = ((Phase / FullPhaseDgree)) * divisor;

            // -2A/π * atan(cot(π t / period)) rises from -A just after each period start, through
            // 0 at half a period, to +A. For example, at a quarter period cot is 1 and the value
            // is -A/2.
            var value = (-2 * Amplitude / Math.PI) * Math.Atan(1 / Math.Tan(Math.PI / divisor * (time + Phase)));

            // The returned time is shifted by the phase, but callers here read only Value.
            return new WaveformPoint(time + Phase, value);
        }

        public static WaveformPoint CreateTrianglePoint(double Start, double End, double Amplitude, ulong Duration, double Frequency, ulong Time, double Phase = double.NaN)
        {

            var linear = CreateLinearPointInternal(Start, End, Duration, Time);
            var divisor = SecondToMilliSecond / Frequency;
            if (double.IsNaN(Phase)) Phase = 0;
            Phase = ((Phase / FullPhaseDgree)) * divisor;

            // asin(sin(x)) folds the angle into a triangle between -π/2 and π/2, which is then
            // scaled to ±Amplitude. Example: 50 Hz (a 20 ms period) at Time 5 ms gives +Amplitude.
            var triangle = (2 * Amplitude / Math.PI) * Math.Asin(Math.Sin(2 * Math.PI / divisor * (Time + Phase)));

            var value = linear.Value + triangle;
            if (value < 0) value = 0;

            return new WaveformPoint(Time, value);
        }

        public static WaveformPoint CreateLinearPoint(double Start, double End, ulong Duration, ulong Time)
        {
            return CreateLinearPointInternal(Start, End, Duration, Time);
        }

        private static WaveformPoint CreateLinearPointInternal(double Start, double End, ulong Duration, ulong Time)
        {
            // Duration 0 is a step straight to End.
            if (Duration == 0) return new WaveformPoint(Time, End);
            // Slope per millisecond; times past Duration keep extrapolating. Example: Start 0, End
            // 100, Duration 1000 and Time 250 give 25.
            var delta = (End - Start) / Duration;
            var value = Start + delta * Time;
            return new WaveformPoint(Time, value);
        }

        public static WaveformPoint CreateSquarePoint(double Start, double End, double level, ulong Duration, double Frequency, double DutyCycle, ulong Time, double Phase = double.NaN)
        {
            var linear = CreateLinearPointInternal(Start, End, Duration, Time);
            var square = GetSquarePoint(level, Frequency, Time, DutyCycle, Phase);
            var value = linear.Value + square.Value;
            if (value < 0) value = 0;

            return new WaveformPoint(Time, value);
        }

        private static WaveformPoint GetSquarePoint(double Level, double Frequency, ulong Time, double Duty, double Phase)
        {
            double period = SecondToMilliSecond / Frequency;
            double dutysection = period * Duty;

            if (double.IsNaN(Phase)) Phase = 0;
            Phase = (Phase / FullPhaseDgree) * period;
            // fullQuantity counts whole periods and fractional is the position inside the current
            // one; the phase shift can push it past one period, and it is wrapped back once.
            // Example: 50 Hz, Duty 0.5 and Time 45 give 5 ms into a 20 ms period, below the 10 ms
            // duty section, so the result is +Level; a 180 degree phase moves it to 15 ms and
            // -Level.
            ulong fullQuantity = (ulong)(Time / period);
            double fractional = Time - fullQuantity * period;

            fractional += Phase;
            if (fractional > period)
                fractional -= period;

            // Duty is a fraction of the period; a position exactly equal to the period is not
            // wrapped and falls in the -Level part.
            if (fractional < dutysection)
                return new WaveformPoint(fractional, Level);
            else
                return new WaveformPoint(fractional, -Level);

        }
    }
}
