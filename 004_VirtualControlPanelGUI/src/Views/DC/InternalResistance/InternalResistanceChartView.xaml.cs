/*
 * Code-behind for the internal resistance chart, a UserControl whose only work is loading its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.DC.InternalResistance
{
    /// <summary>
    /// Interaction logic for InternalResistanceChartView.xaml
    /// </summary>
    public partial class InternalResistanceChartView : UserControl
    {
        public InternalResistanceChartView()
        {
            this.InitializeComponent();
        }
    }
}
