using VirtualControlPanel.GUI.Enums;

namespace VirtualControlPanel.GUI.Helpers
{
    /// <summary>
    /// Handle action for the taskbar icon (Icon, Menu)
    /// </summary>
    public static class TaskbarMenuHelper
    {
        /// <summary>
        /// Stays null until a window is set. Until then every call is a no-op.
        /// </summary>
        static IMainWindow window;

        /// <summary>
        /// The window object this managment related to
        /// </summary>
        internal static IMainWindow Window { get => window; set => window = value; }

        /// <summary>
        /// Handle the update of progress bar in the taskbar icon
        /// </summary>
        /// <param name="value"></param>
        public static void SetProgressValue(double value)
        {
            // Takes a percentage and passes a fraction. For example, 45 becomes 0.45. Values
            // outside 0 to 100 are passed on unchecked.
            if (Window != null)
            {
                Window.SetIconProgressValue(value / 100d);
            }
        }

        /// <summary>
        /// handle the icon state update
        /// </summary>
        /// <param name="state"></param>
        public static void SetIconState(EIconState state)
        {
            if(Window != null)
            {
                Window.SetIconState(state);
            }
        }
    }
}
