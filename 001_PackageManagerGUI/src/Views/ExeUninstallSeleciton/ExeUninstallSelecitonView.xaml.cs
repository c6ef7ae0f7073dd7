using MahApps.Metro.SimpleChildWindow;

namespace PackageManager.GUI.Views.ExeUninstallSeleciton;

/// <summary>
/// Interaction logic for ExeUninstallSelecitonView.xaml
/// </summary>
public partial class ExeUninstallSelecitonView : ChildWindow
{
    /// <summary>
    /// Being a ChildWindow lets ViewModelLocator hand its Close method to a SubWindowBaseVM view
    /// model.
    /// </summary>
    public ExeUninstallSelecitonView()
    {
        InitializeComponent();
    }
}
