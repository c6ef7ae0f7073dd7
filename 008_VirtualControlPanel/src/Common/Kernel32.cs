/*
 * Declares kernel32 entry points for loading a native library at run time, finding an exported
 * function by name and releasing the module. Each declaration records the Win32 last error.
 */
using System;
using System.Runtime.InteropServices;

namespace Common
{
    internal static class Kernel32
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string fileName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        internal static extern bool FreeLibrary(IntPtr module);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
        internal static extern IntPtr GetProcAddress(IntPtr module, string procName);
    }
}
