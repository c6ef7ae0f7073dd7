using System.Windows.Controls;

namespace PackageManager.GUI.Views.DirectoriesPath;

/// <summary>
/// Interaction logic for DirectoriesPathView.xaml
/// </summary>
public partial class DirectoriesPathView : UserControl
{
    /// <summary>
    /// This is not a ChildWindow, so its view model must not derive from SubWindowBaseVM.
    /// </summary>
    public DirectoriesPathView()
    {
        InitializeComponent();
    }
}
