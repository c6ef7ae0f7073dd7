/*
 * Code-behind of a MahApps child window: the constructor loads its XAML through
 * InitializeComponent and adds no logic of its own.
 */
using MahApps.Metro.SimpleChildWindow;

namespace PackageManager.GUI.Views.InstallationCompleteSummary;

/// <summary>
/// Interaction logic for InstallationCompleteSummaryView.xaml
/// </summary>
public partial class InstallationCompleteSummaryView : ChildWindow
{
    public InstallationCompleteSummaryView()
    {
        InitializeComponent();
    }
}
