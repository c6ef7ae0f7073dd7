/*
 * Code-behind for the DC chart selection view, which only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.DC.ChartSelection
{
    /// <summary>
    /// Interaction logic for ChartSelectionView.xaml
    /// </summary>
    public partial class ChartSelectionView
    {
        public ChartSelectionView()
        {
            this.InitializeComponent();
        }
    }
}
