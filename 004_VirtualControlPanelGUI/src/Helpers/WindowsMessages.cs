using System.Windows;
using System.Windows.Interop;
using FenleVik.WindowsHelpers;

namespace VirtualControlPanel.GUI.Helpers
{
    /// <summary>
    /// used for the windows messages triggered mechanism in the multiple instance app usge
    /// </summary>
    internal static class WindowsMessages
    {
        private static string VCP_OPEN_Message;
        public static int VCP_OPEN_ID;
        static WindowsMessages()
        {
            VCP_OPEN_Message = "VIRTUAl_CONTROL_PANEL_OPENED";
            // RegisterWindowMessage returns the same ID for the same string in every process. This
            // lets app instances signal each other, so the string must not change.
            VCP_OPEN_ID = NativeMethods.RegisterWindowMessage(VCP_OPEN_Message);
        }
    }
}
