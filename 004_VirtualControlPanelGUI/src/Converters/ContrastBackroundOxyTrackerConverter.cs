/*
 * Provides a one-way WPF binding converter that turns an OxyPlot colour into its inverse for
 * contrast. It returns either a WPF Color or a Brush, depending on the binding's target type.
 */
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    [ValueConversion(typeof(OxyColor), typeof(System.Windows.Media.Color))]
    public class ContrastBackroundOxyTrackerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is OxyColor inputColor)
            {
                if (targetType == typeof(System.Windows.Media.Color))
                {
                    // Each channel becomes 255 minus its value and alpha is forced to 255, so any
                    // input transparency is dropped; for example R 200, G 10, B 128 becomes 55,
                    // 245, 127.
                    return OxyColor.FromArgb(255, (byte)Math.Abs(255 - inputColor.R), (byte)Math.Abs(255 - inputColor.G), (byte)Math.Abs(255 - inputColor.B)).ToColor();
                }

                if (targetType == typeof(System.Windows.Media.Brush))
                {
                    return OxyColor.FromArgb(255, (byte)Math.Abs(255 - inputColor.R), (byte)Math.Abs(255 - inputColor.G), (byte)Math.Abs(255 - inputColor.B)).ToBrush();
                }
            }

            // Input that is not an OxyColor, or a target type other than Color or Brush, yields
            // null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
