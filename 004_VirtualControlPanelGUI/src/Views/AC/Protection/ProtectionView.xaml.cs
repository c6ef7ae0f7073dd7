/*
 * Code-behind for the AC protection view; its only work is loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.AC.Protection
{
    /// <summary>
    /// Interaction logic for ProtectionView.xaml
    /// </summary>
    public partial class ProtectionView
    {
        public ProtectionView()
        {
            // Without this call, none of the view's markup is built.
            this.InitializeComponent();
        }
    }
}
