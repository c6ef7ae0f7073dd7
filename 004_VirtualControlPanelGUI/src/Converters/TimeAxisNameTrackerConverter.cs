/*
 * Maps a chart's time-axis label to Voltage, Current or Power for display. It reads the letter
 * code that follows a hyphen in the label's first word.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    public class TimeAxisNameTrackerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes this cast and then stops at the blank check, while a non-string
            // value makes the cast throw.
            string timeAxis = (string)value;

            if (!string.IsNullOrEmpty(timeAxis) && !string.IsNullOrWhiteSpace(timeAxis))
            {
                var split = timeAxis.Split(' ');

                if (split.Length > 0)
                {
                    // Only the text before the first space is used, split on hyphens, and the
                    // second piece picks the name; 't-V (s)' gives 't' and 'V' and returns
                    // Voltage.
                    split = split[0].Split('-');
                    if (split.Length > 1)
                    {
                        if (split[1] == "V")
                        {
                            return "Voltage";
                        }
                        else if (split[1] == "I")
                        {
                            return "Current";
                        }
                        else if (split[1] == "W")
                        {
                            return "Power";
                        }
                    }
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
