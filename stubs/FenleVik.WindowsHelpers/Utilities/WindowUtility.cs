// Stand-in for the maker's FenleVik.WindowsHelpers.Utilities.WindowUtility: window placement.
using System.Windows;

namespace FenleVik.WindowsHelpers.Utilities
{
    public static class WindowUtility
    {
        /// <summary>Centres the window in the work area of the primary monitor.</summary>
        public static void MovePrimaryMonitor(Window window)
        {
            Rect area = SystemParameters.WorkArea;
            double width = double.IsNaN(window.Width) ? window.ActualWidth : window.Width;
            double height = double.IsNaN(window.Height) ? window.ActualHeight : window.Height;
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = area.Left + (area.Width - width) / 2;
            window.Top = area.Top + (area.Height - height) / 2;
        }
    }
}
