/*
 * Code-behind for the WorkSpaceView user control. It adds no logic beyond loading its XAML markup.
 */
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using System.Windows.Controls;

namespace VirtualControlPanel.GUI.Views.Workspace
{
    /// <summary>
    /// Interaction logic for WorkSpaceView.xaml
    /// </summary>
    public partial class WorkSpaceView : UserControl
    {
        public WorkSpaceView()
        {
            InitializeComponent();
        }
    }
}
