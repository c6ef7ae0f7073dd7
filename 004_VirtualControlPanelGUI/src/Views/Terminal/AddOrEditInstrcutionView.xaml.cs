/*
 * Code-behind for a MahApps ChildWindow dialog. Its constructor only loads the XAML markup and
 * adds no behaviour of its own.
 */
using MahApps.Metro.SimpleChildWindow;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;

namespace VirtualControlPanel.GUI.Views.Terminal
{
    /// <summary>
    /// Interaction logic for AddOrEditInstrcutionView.xaml
    /// </summary>
    public partial class AddOrEditInstrcutionView : ChildWindow
    {
        public AddOrEditInstrcutionView()
        {
            InitializeComponent();
        }
    }
}
