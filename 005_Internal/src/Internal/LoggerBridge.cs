using System;

using FenleVik.CoreHelpers.Logger;

namespace Internal
{
    /// <summary>
    /// Forwards messages to the LoggerHelper info log
    /// </summary>
    internal static class LoggerBridge
    {
        /// <summary>
        /// Logs the message as info.
        /// </summary>
        /// <param name="message">Message</param>
        public static void LogInfo(string message)
        {
            // Always logs, without checking the Operation or Log2Variable options.
            LoggerHelper.Info(message);
        }

        /// <summary>
        /// Logs the exception and the message as info.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="message">Message</param>
        public static void LogInfo(Exception exception, string message)
        {
            LoggerHelper.Info(exception, message);
        }
    }
}
