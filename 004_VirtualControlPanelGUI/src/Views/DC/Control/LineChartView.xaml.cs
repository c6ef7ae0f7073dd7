/*
 * Code-behind for the DC control line chart, a UserControl that only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.DC.Control
{
    /// <summary>
    /// Interaction logic for LineChartView.xaml
    /// </summary>
    public partial class LineChartView : UserControl
    {
        public LineChartView()
        {
            this.InitializeComponent();
        }
    }
}
