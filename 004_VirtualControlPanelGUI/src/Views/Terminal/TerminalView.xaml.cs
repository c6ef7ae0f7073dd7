/*
 * Code-behind for the TerminalView user control. Its constructor is internal, so only code in this
 * assembly can create it.
 */
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.Terminal
{
    /// <summary>
    /// Interaction logic for TerminalView.xaml
    /// </summary>
    
    public partial class TerminalView : UserControl
    {
        internal TerminalView()
        {
            InitializeComponent();
        }
    }
}
