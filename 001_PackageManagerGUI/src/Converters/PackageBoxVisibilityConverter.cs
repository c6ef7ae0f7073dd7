/*
 * Maps a boolean binding value to WPF visibility: true gives Visible and false gives Collapsed, so
 * hidden content takes no layout space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PackageManager.GUI.Converters
{
  public class PackageBoxVisibilityConverter : IValueConverter
  {
    #region Functions
    /// <summary>
    /// Null or non-bool input throws on the cast; ConvertBack always throws, so this converter
    /// suits one-way bindings only.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if ((bool)value == true)
      {
        return Visibility.Visible;
      }

      return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
    #endregion
  }
}
