using System;
using System.Text;
using FenleVik.CoreHelpers.Enums;
using FenleVik.CoreHelpers.Logger;

namespace App.Connections
{
    /// <summary>
    /// Both switches are read once in the static constructor, so changing the logger options at
    /// runtime has no effect until the process restarts.
    /// </summary>
    internal static class LogHelper
    {
        /// <summary>
        /// Keeps track of whether communications/driver logging was enabled programmatically thru com framework
        /// </summary>
        private static readonly bool CommLoggingOn;

        /// <summary>
        /// Second logging output control switch, taken from the log2 variable.
        /// </summary>
        private static readonly bool Log2VariableOn;




        /// <summary>
        /// Static Constructor:  Initializes static variables for logging.
        /// </summary>
        static LogHelper()
        {
            CommLoggingOn = LoggerHelper.IsOptionOn(ELogger.NORM_LOG_COMM);

            Log2VariableOn = LoggerHelper.IsLog2VariableOn();
        }

        #region Public Methods

        /// <summary>
        /// Output a string message as Info with date preamble at current logging level.
        /// </summary>
        /// <param name="message">String message to be logged..</param>
        public static void LogInfo(string message)
        {
            // Either switch enables all output, info and exceptions alike.
            if (CommLoggingOn || Log2VariableOn)
            {
                LoggerHelper.Info(message);
            }
        }

        /// <summary>
        /// Output a string message and additional byte[] array as Info with date preamble at current logging level.
        /// </summary>
        /// <param name="message">string to be logged.</param>
        /// <param name="bytes">byte[] to be decoded and appended to message, then logged.</param>
        public static void LogBytes(string message, byte[] bytes)
        {
            if (CommLoggingOn || Log2VariableOn)
            {
                if (!string.IsNullOrEmpty(message) && bytes != null)
                {
                    // Bytes are decoded as ASCII, so values above 127 show as '?'. Trim removes
                    // only leading and trailing whitespace, not NUL padding.
                    LoggerHelper.Info(message + Encoding.ASCII.GetString(bytes).Trim());
                }
            }
        }

        /// <summary>
        /// Output a string message and additional string as Info with date preamble at current logging level.
        /// </summary>
        /// <param name="message">string to be logged.</param>
        /// <param name="text">string to be appended to message.</param>
        public static void LogText(string message, string text)
        {
            if (CommLoggingOn || Log2VariableOn)
            {
                // Null text is skipped entirely, while empty text still logs the message.
                if (!string.IsNullOrEmpty(message) && text != null)
                {
                    LoggerHelper.Info(message + text.Trim());
                }
            }
        }

        /// <summary>
        /// Output an exception together with a string message as Info at current logging level.
        /// </summary>
        /// <param name="exception">Exception to occurred</param>
        /// <param name="message">string to be logged with the exception.</param>
        public static void LogException(Exception exception, string message)
        {
            if (CommLoggingOn || Log2VariableOn)
            {
                // Exceptions go out at Info level, not an error level.
                LoggerHelper.Info(exception, message);
            }
        }
        #endregion
    }
}
