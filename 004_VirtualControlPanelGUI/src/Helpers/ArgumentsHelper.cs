/*
 * Answers whether a known switch was given on the process command line. The arguments are captured
 * once, when the class is first used. IsArgAdded maps an EArgument value to its switch text, and
 * SearchArg then compares that text with each captured argument, ignoring case.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.GUI.Enums;


namespace VirtualControlPanel.GUI.Helpers
{
    /// <summary>
    /// Handle user args actions
    /// </summary>
    internal static class ArgumentsHelper
    {
        #region Cosnt
        private const string ARPDicoveryArg = "ARPDiscoveryEnable";
        private const string ActivityLogArg = "ActivityLog";
        private const string SPSOffArg = "SPS";
        private const string ATHOffArg = "SATH";
        #endregion Const
        static ArgumentsHelper()
        {
            // Environment.GetCommandLineArgs includes the executable path as its first element, so
            // that element is compared too.
            Args = Environment.GetCommandLineArgs() ?? Array.Empty<string>();
        }

        public static IEnumerable<string> Args { get; }

        private static bool SearchArg(string arg)
        {
            // Only whole arguments match, after both sides are lowercased: "sps" or "SPS" matches,
            // but "-SPS" or "SPS=1" does not. Null or empty arguments are skipped.
            return Args.Count(userArg => !string.IsNullOrEmpty(userArg) && userArg.ToLower() ==  arg.ToLower()) > 0;
        }

        public static IEnumerable<string> GetAll()
        {
            return Args;
        }

        /// <summary>
        /// handle the argument request
        /// looking into the app using inputs for the requeested argument
        /// </summary>
        /// <param name="argument"></param>
        /// <returns></returns>
        public static bool IsArgAdded(EArgument argument)
        {
            string argumentToSearch = string.Empty;
            // Example: SASOff searches for "SPS". A value with no case here leaves the search text
            // empty.
            switch (argument)
            {
                case EArgument.SASOff:
                    argumentToSearch = SPSOffArg;
                    break;
                case EArgument.ActivityLog:
                    argumentToSearch = ActivityLogArg;
                    break;
                case EArgument.ARP:
                    argumentToSearch = ARPDicoveryArg;
                    break;
                default:
                    break;
            }

            // An empty search text returns false without scanning the arguments.
            return !string.IsNullOrEmpty(argumentToSearch) && SearchArg(argumentToSearch);
        }
    }
}
