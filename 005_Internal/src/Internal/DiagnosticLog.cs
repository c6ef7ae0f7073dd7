using System;
using FenleVik.CoreHelpers.Enums;
using FenleVik.CoreHelpers.Logger;

namespace Internal
{
    /// <summary>
    /// An helper to log variables.
    /// </summary>
    internal static class DiagnosticLog
    {
        /// <summary>
        /// Logger option
        /// </summary>
        private static bool operationLogging;

        /// <summary>
        /// Logger Log2Variable option
        /// </summary>
        private static bool variableLogging;


        /// <summary>
        /// Initializes the <see cref="DiagnosticLog"/> class.
        /// </summary>
        static DiagnosticLog()
        {
            // Options are read once when the class is first used; later option changes are not
            // seen.
            operationLogging = LoggerHelper.IsOptionOn(ELogger.Operation);
            variableLogging = LoggerHelper.IsLog2VariableOn();
        }

        /// <summary>
        /// Logs only if the operation or the variable option is on.
        /// </summary>
        /// <param name="message">Message</param>
        public static void Write(string message)
        {
            // Either option on is enough for the message to be logged.
            if (operationLogging || variableLogging)
            {
                LoggerHelper.Info(message);
            }
            
        }

        /// <summary>
        /// Logs only if the operation or the variable option is on.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="message">Message</param>
        public static void Write(Exception exception, string message)
        {
            if (operationLogging || variableLogging)
            {
                LoggerHelper.Info(exception, message);
            }
        }

        /// <summary>
        /// Logs as fatal only if the operation or the variable option is on.
        /// </summary>
        /// <param name="exception">Exception</param>
        public static void WriteFatal<T>(T exception)
        {
            // T is not constrained to Exception; the value goes to LoggerHelper.Fatal unchanged.
            if (operationLogging || variableLogging)
            {
                LoggerHelper.Fatal(exception);
            }
        }
    }
}
