/*
 * Gate in front of LoggerHelper that forwards messages, exceptions and fatal values only when
 * logging to a file or to a variable is enabled. Both flags are read once, in the static
 * constructor, so later changes to the logger options are not seen here.
 */
using FenleVik.CoreHelpers.Enums;
using FenleVik.CoreHelpers.Logger;

namespace VirtualControlPanel.GUI.Helpers
{
    internal static class GUILogger
    {
        private static bool IsLog2FileOn;
        private static bool IsLog2VariableOn;

        static GUILogger()
        {
            IsLog2FileOn = LoggerHelper.IsOptionOn(ELogger.Log2File);
            IsLog2VariableOn = LoggerHelper.IsLog2VariableOn();
        }

        #region Log2File Methods
        public static void LogToFile(string msg)
        {
            if (IsLog2FileOn || IsLog2VariableOn)
            {
                LoggerHelper.Info(msg);
            }
        }

        public static void LogToFile(System.Exception exception, string msg)
        {
            if (IsLog2FileOn || IsLog2VariableOn)
            {
                LoggerHelper.Info(exception, msg);
            }
        }
        #endregion Log2File Methods

        #region Watson Methods
        /// <summary>
        /// Fatal values pass through the same gate as Info messages, so with both options off
        /// nothing is reported.
        /// </summary>
        public static void Fatal<T>(T value)
        {
            if (IsLog2FileOn || IsLog2VariableOn)
            {
                LoggerHelper.Fatal(value);
            }
        }
        #endregion
    }
}
