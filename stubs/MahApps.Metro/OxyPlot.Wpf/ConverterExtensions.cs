// Stand-in for OxyPlot.Wpf's colour conversions between OxyPlot and WPF.
using System.Windows.Media;
using OxyPlot;

namespace OxyPlot.Wpf
{
    public static class ConverterExtensions
    {
        public static Color ToColor(this OxyColor color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>A frozen solid brush of the colour; null for an undefined colour.</summary>
        public static Brush ToBrush(this OxyColor color)
        {
            if (color.IsUndefined())
            {
                return null;
            }
            var brush = new SolidColorBrush(color.ToColor());
            brush.Freeze();
            return brush;
        }
    }
}
