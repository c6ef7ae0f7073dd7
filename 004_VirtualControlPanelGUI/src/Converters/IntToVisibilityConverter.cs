/*
 * WPF converter that hides an element when its bound integer is -1 and shows it for any other
 * integer; conversion only runs from source to target.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Converters
{
    /// <summary>
    /// convert integers into visibility object
    /// </summary>
    public class IntToVisibilityConverter : IValueConverter
    {
        private const int AppSettingIndex = -1;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs a boxed int, so a value of any other type throws
            // InvalidCastException, and null throws NullReferenceException.
            int order = (int)value;
            // Example: -1 gives Collapsed, so the element takes no layout space; 0 or 5 gives
            // Visible.
            if (order == AppSettingIndex)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
