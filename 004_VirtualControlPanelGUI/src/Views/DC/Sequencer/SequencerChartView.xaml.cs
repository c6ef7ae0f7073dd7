/*
 * Code-behind for the sequencer chart, a UserControl whose only work is loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.DC.Sequencer
{
    /// <summary>
    /// Interaction logic for SequencerChartView.xaml
    /// </summary>
    public partial class SequencerChartView : UserControl
    {
        public SequencerChartView()
        {
            this.InitializeComponent();
        }
    }
}
