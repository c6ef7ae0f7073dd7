using System.Windows.Controls;

namespace PackageManager.GUI.Views.StatusBar;

/// <summary>
/// Interaction logic for StatusBarView.xaml
/// </summary>
public partial class StatusBarView : UserControl
{
    public StatusBarView()
    {
        InitializeComponent();
    }
}
