// Stand-in for FenleVik.CoreHelpers (the maker's helper library): the program's logger, written
// from its callers. Options (ELogger) are switched on by program arguments of the same name;
// when one is on, messages are appended to a log file. When logging to a variable is on, messages
// are also kept in memory (the activity log reads them) and announced by NewLogMessageEvent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FenleVik.CoreHelpers.Enums;

namespace FenleVik.CoreHelpers.Logger
{
    public static class LoggerHelper
    {
        private static readonly object sync = new object();
        private static readonly HashSet<ELogger> options = new HashSet<ELogger>();
        private static readonly StringBuilder variableLog = new StringBuilder();
        private static bool log2Variable;
        private static string logFilePath;

        public static event EventHandler<NewLogMessageEvent> NewLogMessageEvent;

        public static bool IsOptionOn(ELogger option)
        {
            lock (sync)
            {
                return options.Contains(option);
            }
        }

        public static bool IsLog2VariableOn()
        {
            return log2Variable;
        }

        public static void Log2VariableEnabled(bool enabled)
        {
            log2Variable = enabled;
        }

        /// <summary>
        /// Switches on each option named by an argument (case ignored). When any is on, the log
        /// file is created and true returned.
        /// </summary>
        public static bool EnableLogFileOptions(IEnumerable<string> args)
        {
            lock (sync)
            {
                foreach (string arg in args ?? new string[0])
                {
                    ELogger option;
                    if (!string.IsNullOrEmpty(arg) && Enum.TryParse(arg.Trim().TrimStart('-', '/'), true, out option) && Enum.IsDefined(typeof(ELogger), option))
                    {
                        options.Add(option);
                    }
                }
                if (options.Count == 0)
                {
                    return false;
                }
                string path = GetLog2FilePath();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, string.Empty);
                logFilePath = path;
                return true;
            }
        }

        public static string GetLog2FilePath()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.GetTempPath();
            }
            return Path.Combine(folder, "FenleVik", "Logs", "VirtualControlPanel_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
        }

        public static string GetVariableLogContent()
        {
            lock (sync)
            {
                return variableLog.ToString();
            }
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Info(Exception exception, string message)
        {
            Write("INFO", message + (exception == null ? string.Empty : " " + exception));
        }

        public static void Fatal<T>(T value)
        {
            Write("FATAL", value == null ? string.Empty : value.ToString());
        }

        private static void Write(string level, string message)
        {
            bool announce;
            lock (sync)
            {
                if (logFilePath != null)
                {
                    File.AppendAllText(logFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " | " + level + " | " + message + Environment.NewLine);
                }
                announce = log2Variable;
                if (announce)
                {
                    variableLog.Append(message).Append(Environment.NewLine);
                }
            }
            if (announce)
            {
                NewLogMessageEvent?.Invoke(null, new NewLogMessageEvent(message));
            }
        }
    }
}
