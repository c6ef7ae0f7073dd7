using System.Windows.Controls;

namespace PackageManager.GUI.Views.ProgressBar;

/// <summary>
/// Interaction logic for ProgressBarView.xaml
/// </summary>
public partial class ProgressBarView : UserControl
{
    public ProgressBarView()
    {
        InitializeComponent();
    }
}
