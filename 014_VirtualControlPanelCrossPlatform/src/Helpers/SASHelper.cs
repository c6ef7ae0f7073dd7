using System;

namespace VirtualControlPanel.CrossPlatform.Helpers
{
    public static class SASHelper
    {
        private static double GetN(double Vmp, double Voc, double Isc, double Imp)
        {
            var a = Geta(Vmp, Voc, Isc, Imp);
            return Math.Log(2 - Math.Pow(2, a)) / Math.Log(Imp / Isc);
        }

        private static double GetRs(double Voc, double Vmp, double Imp)
        {
            // Example: Voc = 20, Vmp = 16, Imp = 4 gives Rs = (20 - 16) / 4 = 1.
            return (Voc - Vmp) / Imp;
        }

        private static double Geta(double Vmp, double Voc, double Isc, double Imp)
        {
            var Rs = GetRs(Voc, Vmp, Imp);
            return (Vmp * (1 + Rs * Isc / Voc) + Rs * (Imp - Isc)) / Voc;
        }
        public static double GetV(double I, double Vmp, double Voc, double Isc, double Imp)
        {
            var n = GetN(Vmp, Voc, Isc, Imp);
            var Rs = GetRs(Voc, Vmp, Imp);
            // For positive n, I = 0 makes the log ratio 1, so V works out to exactly Voc. I = Isc
            // makes both terms of a1 zero, so V = 0.
            var a1 = Voc * Math.Log(2 - Math.Pow(I / Isc, n)) / Math.Log(2) - Rs * (I - Isc);
            var a2 = 1 + Rs * Isc / Voc;
            return a1 / a2;
        }

        /// <summary>
        /// Stops once the interval is narrower than 1e-6. If Isc is that small, the loop never runs
        /// and 0 is returned.
        /// </summary>
        public static double GetI(double V, double Vmp, double Voc, double Isc, double Imp)
        {
            var min = 0.0;
            var max = Isc;
            var mid = 0.0;
            while (Math.Abs(min - max) > 1e-6)
            {
                mid = (min + max) / 2;
                var min_val = GetV(min, Vmp, Voc, Isc, Imp);
                var mid_val = GetV(mid, Vmp, Voc, Isc, Imp);
                var max_val = GetV(max, Vmp, Voc, Isc, Imp);
                // Exact floating-point equality with V is rare, so these early returns seldom
                // fire, and the result usually comes from narrowing the interval.
                if (min_val == V)
                {
                    return min;
                }
                else if (mid_val == V)
                {
                    return mid;
                }
                else if (max_val == V)
                {
                    return max;
                }
                else if ((mid_val - V) * (min_val - V) < 0)
                {
                    max = mid;
                }
                else
                {
                    min = mid;
                }
            }
            return mid;
        }
    }
}
