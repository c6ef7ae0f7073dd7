/*
 * Code-behind for the DC miscellaneous view, which only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.DC.Miscellaneous
{
    /// <summary>
    /// Interaction logic for MiscellaneousView.xaml
    /// </summary>
    public partial class MiscellaneousView
    {
        /// <summary>
        /// Internal, so only code in this assembly can create the view.
        /// </summary>
        internal MiscellaneousView()
        {
            this.InitializeComponent();
        }
    }
}
