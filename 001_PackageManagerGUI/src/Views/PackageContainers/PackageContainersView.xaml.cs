using System.Windows.Controls;

namespace PackageManager.GUI.Views.PackageContainers;

/// <summary>
/// Interaction logic for PackageContainersView.xaml
/// </summary>
public partial class PackageContainersView : UserControl
{
    public PackageContainersView()
    {
        InitializeComponent();
    }
}
