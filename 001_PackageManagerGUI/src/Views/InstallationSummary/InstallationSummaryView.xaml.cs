using MahApps.Metro.SimpleChildWindow;

namespace PackageManager.GUI.Views.InstallationSummary;

/// <summary>
/// Interaction logic for InstallationSummaryView.xaml
/// </summary>
public partial class InstallationSummaryView : ChildWindow
{
    public InstallationSummaryView()
    {
        InitializeComponent();
    }
}
