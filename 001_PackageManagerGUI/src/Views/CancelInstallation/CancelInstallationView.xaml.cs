/*
 * Child window whose code-behind only loads its XAML content through InitializeComponent.
 */
using MahApps.Metro.SimpleChildWindow;
using System.Windows;

namespace PackageManager.GUI.Views.CancelInstallation;

/// <summary>
/// Interaction logic for CancelInstallationView.xaml
/// </summary>
public partial class CancelInstallationView : ChildWindow
{
    public CancelInstallationView()
    {
        InitializeComponent();
    }
}
