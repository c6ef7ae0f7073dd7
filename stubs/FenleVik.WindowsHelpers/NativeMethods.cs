// Stand-in for the maker's FenleVik.WindowsHelpers.NativeMethods: the Win32 calls used for
// messages between instances of a program.
using System;
using System.Runtime.InteropServices;

namespace FenleVik.WindowsHelpers
{
    public static class NativeMethods
    {
        internal const int HWND_BROADCAST = 0xffff;

        /// <summary>The system-wide message id for a name; the same name gives the same id in every process.</summary>
        [DllImport("user32", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
    }
}
