/*
 * Code-behind for the constant power chart, a UserControl whose content comes from its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.DC.ConstantPower
{
    /// <summary>
    /// Interaction logic for ConstantPowerChartView.xaml
    /// </summary>
    public partial class ConstantPowerChartView : UserControl
    {
        public ConstantPowerChartView()
        {
            // Builds the chart's elements from the XAML.
            this.InitializeComponent();
        }
    }
}
