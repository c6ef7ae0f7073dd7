/*
 * Forwards messages to LoggerHelper only when file logging or variable logging is on. Both flags
 * are read once, in the static constructor, and nothing here reassigns them, so a logging option
 * changed later is not picked up.
 */
using FenleVik.CoreHelpers.Enums;
using FenleVik.CoreHelpers.Logger;

namespace VirtualControlPanel.CrossPlatform.Helpers
{
    internal static class CrossPlatformLogger
    {
        static CrossPlatformLogger()
        {
            IsLog2FileOn = LoggerHelper.IsOptionOn(ELogger.File);

            IsLog2VariableOn = LoggerHelper.IsLog2VariableOn();
        }

        private static bool IsLog2FileOn;

        private static bool IsLog2VariableOn;

        public static void LogToFile(string msg)
        {
            if(IsLog2FileOn || IsLog2VariableOn)
            {
                LoggerHelper.Info(msg);
            }
        }


        /// <summary>
        /// The value is generic, so any object, not only a string, goes to LoggerHelper.Fatal under
        /// the same on/off test.
        /// </summary>
        public static void Fatal<T>(T value)
        {
            if (IsLog2FileOn || IsLog2VariableOn)
            {
                LoggerHelper.Fatal(value);
            }
        }
    }

}
