/*
 * Value converter that negates a boolean binding value.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PackageManager.GUI.Converters
{
  public class FlipStateConverter : IValueConverter
  {
    #region Functions
    /// <summary>
    /// The value must be a boxed bool; null or any other type throws on the cast instead of
    /// returning a default.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return !(bool)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
    #endregion
  }
}
