/*
 * Maps a chart's value-axis label to Voltage, Current or Power for display, using the letter code
 * that starts the label's first word.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    public class ValueAxisNameTrackerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes this cast and then stops at the blank check, while a non-string
            // value makes the cast throw.
            string valueAxis = (string)value;

            if (!string.IsNullOrEmpty(valueAxis) && !string.IsNullOrWhiteSpace(valueAxis))
            {
                var split = valueAxis.Split(' ');

                if (split.Length > 0)
                {
                    // The first word must hold a hyphen, and the piece before it is the code; 'V-t
                    // [V]' splits into 'V' and 't' and returns Voltage, but a bare 'V' returns
                    // null.
                    split = split[0].Split('-');
                    if (split.Length > 1)
                    {
                        if (split[0] == "V")
                        {
                            return "Voltage";
                        }
                        else if (split[0] == "I")
                        {
                            return "Current";
                        }
                        else if (split[0] == "W")
                        {
                            return "Power";
                        }
                    }
                }
            }
            // Blank input, or an unknown code such as 'A-t', gives null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
