/*
 * Code-behind for the RegisterTreeView user control. It only loads its XAML markup, which defines
 * everything else.
 */
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using System.Windows.Controls;


namespace VirtualControlPanel.GUI.Views.RegisterTree
{
    /// <summary>
    /// Interaction logic for RegisterTreeView.xaml
    /// </summary>
    public partial class RegisterTreeView : UserControl
    {
        public RegisterTreeView()
        {
            InitializeComponent();
        }
    }
}
