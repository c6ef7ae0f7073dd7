/*
 * Works out a maximum height for a waveform data grid from one bound size value, by taking off a
 * fixed margin and never going below a floor.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace VirtualControlPanel.GUI.Converters
{
    public class WaveformDataGridMaxHeightConverter : IMultiValueConverter
    {
        /// <summary>
        /// ExtraSpace is subtracted from the bound size, and MinHeight is the smallest value ever
        /// returned.
        /// </summary>
        private const int ExtraSpace = 50;
        private const int MinHeight = 30;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var doubleArr = values.Select(obj =>
            {
                double.TryParse(obj.ToString(), out var parsed);
                return parsed;
            }).ToArray();

            // Any count of bound values other than one leaves the result at the floor.
            double result = MinHeight;

            if (doubleArr != null && doubleArr.Length == 1)
            {
                result = doubleArr[0] - ExtraSpace;
            }

            // For example, 200 gives 150, while 60 gives 10 and is raised to 30; unparsable input
            // parses to 0 and also ends at 30.
            return result > MinHeight ? result : MinHeight;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
