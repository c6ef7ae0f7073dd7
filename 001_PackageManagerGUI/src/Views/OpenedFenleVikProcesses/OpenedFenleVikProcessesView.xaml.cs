/*
 * Code-behind for a MahApps child window whose content is defined in XAML.
 */
using MahApps.Metro.SimpleChildWindow;

namespace PackageManager.GUI.Views.OpenedFenleVikProcesses;

/// <summary>
/// Interaction logic for OpenedFenleVikProcessesView.xaml
/// </summary>
public partial class OpenedFenleVikProcessesView : ChildWindow
{
    public OpenedFenleVikProcessesView()
    {
        // Builds the XAML-declared content; without this call the window stays empty.
        InitializeComponent();
    }
}
