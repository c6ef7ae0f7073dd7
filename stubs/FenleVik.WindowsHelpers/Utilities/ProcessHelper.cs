// Stand-in for the maker's FenleVik.WindowsHelpers.Utilities.ProcessHelper: starting a program.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace FenleVik.WindowsHelpers.Utilities
{
    public static class ProcessHelper
    {
        /// <summary>Starts the program with the arguments, each quoted; elevated asks for administrator rights.</summary>
        public static Process StartProcess(string path, IEnumerable<string> arguments, bool elevated)
        {
            var info = new ProcessStartInfo(path, string.Join(" ", arguments.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = true,
            };
            if (elevated)
            {
                info.Verb = "runas";
            }
            return Process.Start(info);
        }
    }
}
