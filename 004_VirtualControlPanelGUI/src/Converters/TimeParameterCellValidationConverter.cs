/*
 * Decides in a WPF multi-binding whether a time cell's edited text is out of range, returning true
 * to flag it. The bound values arrive in a fixed order: the cell text, a maximum, a minimum and
 * three flags that switch the range check on. The binding must therefore supply at least six
 * values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    public class TimeParameterCellValidationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string cellText = (string)values.ElementAt(0);

            if (string.IsNullOrEmpty(cellText))
            {
                return false;
            }

            // Text that is present but is not a number is always flagged.
            if (!double.TryParse(cellText, out _))
            {
                return true;
            }

            // Every bound value is parsed both as a number and as a boolean from its ToString
            // text, and failures give 0 or false; the index alone decides which reading is used.
            var doubleArr = values.Select(obj =>
            {
                double.TryParse(obj.ToString(), out var result);
                return result;
            }).ToArray();

            var boolArr = values.Select(obj =>
            {
                bool.TryParse(obj.ToString(), out var result);
                return result;
            }).ToArray();

            //False means edit is valid
            if (!(boolArr[3] || boolArr[4] || boolArr[5]))
            {
                return false;
            }

            var curValue = doubleArr[0];
            var maxValue = doubleArr[1];
            var minValue = doubleArr[2];

            // Both bounds are inclusive: with max 10 and min 0, '10' passes, while '12' or '-1' is
            // flagged.
            if (curValue > maxValue || curValue < minValue)
            {
                return true;
            }

            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
