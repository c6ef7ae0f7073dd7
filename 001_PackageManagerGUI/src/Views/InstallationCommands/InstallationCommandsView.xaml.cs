using System.Windows.Controls;

namespace PackageManager.GUI.Views.InstallationCommands;

/// <summary>
/// Interaction logic for InstallationCommandsView.xaml
/// </summary>
public partial class InstallationCommandsView : UserControl
{
    public InstallationCommandsView()
    {
        InitializeComponent();
    }
}
