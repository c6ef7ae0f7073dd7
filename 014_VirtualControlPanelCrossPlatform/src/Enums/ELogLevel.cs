/*
 * Internal log severities, in rising order from Trace to Fatal.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
    internal enum ELogLevel {
        Trace,
        Info,
        Warning,
        Error,
        Fatal
    }

}
