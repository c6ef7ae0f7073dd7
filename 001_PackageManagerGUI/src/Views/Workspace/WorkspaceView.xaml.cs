using System.Windows.Controls;

namespace PackageManager.GUI.Views.Workspace;

/// <summary>
/// Interaction logic for WorkspaceView.xaml
/// </summary>
public partial class WorkspaceView : UserControl
{
    public WorkspaceView()
    {
        InitializeComponent();
    }
}
