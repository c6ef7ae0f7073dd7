/*
 * Writes log messages through LoggerHelper only when the EtherCAT logger option or the Log2
 * variable is on. Both switches are read once, in the static constructor, so changes made after
 * the first use of this class are never seen.
 */
using System;
using FenleVik.CoreHelpers.Enums;
using FenleVik.CoreHelpers.Logger;

namespace Common
{
    internal static class AppLogger
    {
        private static bool _isMainOn;
        private static bool _isLog2On;

        static AppLogger()
        {
            _isMainOn = LoggerHelper.IsOptionOn(ELogger.EtherCAT);
            _isLog2On = LoggerHelper.IsLog2VariableOn();
        }
        public static void LogInfo(string message)
        {
            if (_isMainOn || _isLog2On)
            {
                LoggerHelper.Info(message);
            }
        }
        public static void LogException(Exception exception, string extraMessage)
        {
            if (_isMainOn || _isLog2On)
            {
                LoggerHelper.Info(exception, extraMessage);
            }
        }
    }
}
