/*
 * Routes auto-detection log calls to LoggerHelper, but only when the auto-detection log option or
 * log-to-variable output is on; both flags are read once.
 */
namespace AutoDetection
{
    using System;
    using FenleVik.CoreHelpers.Enums;
    using FenleVik.CoreHelpers.Logger;
    internal static class AppLogger
    {
        /// <summary>
        /// Static initializers run once per type, so changing either setting later has no effect
        /// here.
        /// </summary>
        private static bool isOptionOn = LoggerHelper.IsOptionOn(ELogger.AutoDetection);
        private static bool isLogToVariableOn = LoggerHelper.IsLog2VariableOn();

        public static void LogInfo(string message)
        {
            if (isOptionOn || isLogToVariableOn)
            {
                LoggerHelper.Info(message);
            }
        }
       
        public static void LogException(Exception exception, string message)
        {
            if (isOptionOn || isLogToVariableOn)
            {
                LoggerHelper.Info(exception, message);
            }
        }
       
    }
}
