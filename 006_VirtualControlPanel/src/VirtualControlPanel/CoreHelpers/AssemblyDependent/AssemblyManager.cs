using System;
using System.Reflection;

namespace VirtualControlPanel.CoreHelpers.AssemblyDependent
{
    /// <summary>
    /// Tells whether the VISA driver assemblies that GPIB needs can be loaded: the IVI VISA
    /// interfaces and National Instruments' implementation. Each is checked once.
    /// </summary>
    public static class AssemblyManager
    {
        private static readonly Lazy<bool> ivi = new Lazy<bool>(() => CanLoad("Ivi.Visa"));
        private static readonly Lazy<bool> ni = new Lazy<bool>(() => CanLoad("NationalInstruments.Visa"));

        public static bool IVIVisaAvialable => ivi.Value;

        public static bool NIVisaAvialable => ni.Value;

        public static bool VisaAvialable => IVIVisaAvialable && NIVisaAvialable;

        private static bool CanLoad(string assemblyName)
        {
            try
            {
                return Assembly.Load(new AssemblyName(assemblyName)) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
