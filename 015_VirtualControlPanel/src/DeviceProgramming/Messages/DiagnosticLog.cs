namespace DeviceProgramming
{
    using System;
    using FenleVik.CoreHelpers.Logger;

    /// <summary>
    /// Forwards messages to the LoggerHelper info log (the same members as 005's LoggerBridge,
    /// which this part cannot reference).
    /// </summary>
    internal static class DiagnosticLog
    {
        public static void LogInfo(string message)
        {
            LoggerHelper.Info(message);
        }

        public static void LogInfo(Exception exception, string message)
        {
            LoggerHelper.Info(exception, message);
        }
    }
}
