/*
 * Provides a one-way WPF binding converter that hands an OxyPlot colour back as a fully opaque WPF
 * Color or Brush, chosen by the binding's target type.
 */
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    [ValueConversion(typeof(OxyColor), typeof(System.Windows.Media.Color))]
    public class OverlayBackroundOxyTrackerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is OxyColor inputColor)
            {
                if (targetType == typeof(System.Windows.Media.Color))
                {
                    // Red, green and blue are kept as they are while alpha becomes 255, so a
                    // half-transparent colour with alpha 128 and channels 10, 20, 30 comes out as
                    // 255, 10, 20, 30.
                    return OxyColor.FromArgb(255, (byte)Math.Abs(inputColor.R), (byte)Math.Abs(inputColor.G), (byte)Math.Abs(inputColor.B)).ToColor();
                }

                if (targetType == typeof(System.Windows.Media.Brush))
                {
                    return OxyColor.FromArgb(255, (byte)Math.Abs(inputColor.R), (byte)Math.Abs(inputColor.G), (byte)Math.Abs(inputColor.B)).ToBrush();
                }
            }

            // Input that is not an OxyColor, or any other target type, gives null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
