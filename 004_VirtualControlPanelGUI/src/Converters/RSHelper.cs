/*
 * Tells whether an interface name contains the combined 232/485 marker text.
 */
using System;
using System.Linq;

namespace VirtualControlPanel.GUI.Converters
{
    internal static class RSHelper
    {
        private const string RSExtension = "232/485";

        public static bool IsRS232Or485(string interfaceName)
        {
            if (!string.IsNullOrEmpty(interfaceName))
            {
                // String.Contains is an ordinal, case-sensitive substring test, so 'COM3
                // RS232/485' matches; null or empty names return false.
                if (interfaceName.Contains(RSExtension))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
