/*
 * Decides in a WPF multi-binding whether a value cell's edited text is out of range, returning
 * true to flag it. The values come in a fixed order: the cell text, a maximum and three sign
 * flags, so at least five must be bound. The lower limit is fixed at zero rather than bound.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    public class ValueParameterCellValidationConverter : IMultiValueConverter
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

            // Each value is read both as a double and as a bool from its ToString text, with 0 or
            // false on failure; the indices below pick the reading that applies.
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

            var curValue = doubleArr[0];
            var maxValue = doubleArr[1];
            var isMinusSign = boolArr[2];
            var isDotSign = boolArr[3];
            var isExpSign = boolArr[4];

            //False means edit is valid
            if (!(isMinusSign || isDotSign || isExpSign))
            {
                return false;
            }

            // A maximum of 0, which is also what an unparsable maximum becomes, turns the range
            // check off.
            if (maxValue == 0.0)
            {
                return false;
            }

            // Otherwise the allowed range is 0 to max inclusive: with max 5, '-1' and '6' are
            // flagged and '5' passes.
            if (curValue < 0.0)
            {
                return true;
            }
            else if (curValue > maxValue)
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
