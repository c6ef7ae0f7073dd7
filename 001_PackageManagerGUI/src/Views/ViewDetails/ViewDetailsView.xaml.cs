using MahApps.Metro.SimpleChildWindow;

namespace PackageManager.GUI.Views.ViewDetails;

/// <summary>
/// Interaction logic for ViewDetailsView.xaml
/// </summary>
public partial class ViewDetailsView : ChildWindow
{
    public ViewDetailsView()
    {
        InitializeComponent();
    }
}
