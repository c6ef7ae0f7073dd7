using System.Windows;
using System.Windows.Shell;
using FenleVik.CoreHelpers.BootstrapCore;
using MahApps.Metro.Controls;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.GUI.Enums;

namespace VirtualControlPanel.GUI
{
    /// <summary>
    /// The program's main window, registered for IMainWindow in ResolveConstantContainer. Show,
    /// Hide and Closing come from Window.
    /// </summary>
    public partial class MainWindow : MetroWindow, IMainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;
        }

        /// <summary>
        /// The bus monitor and the register tree look their flyouts up in
        /// Application.Current.MainWindow, which App has set to this window before showing it.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ContainerManager.Resolve<IFriendlyLogger>().Initialize();
            ContainerManager.Resolve<IRegisterTree>().Initialize(show => registerTreeButton.Visibility = show ? Visibility.Visible : Visibility.Collapsed);
        }

        private void BusMonitorButton_Click(object sender, RoutedEventArgs e)
        {
            ContainerManager.Resolve<IFriendlyLogger>().ToggleVisibilityState();
        }

        private void RegisterTreeButton_Click(object sender, RoutedEventArgs e)
        {
            ContainerManager.Resolve<IRegisterTree>().ToggleVisibilityState();
        }

        public void SetIconProgressValue(double value)
        {
            TaskbarItemInfo.ProgressValue = value;
        }

        /// <summary>EIconState has the names and order of TaskbarItemProgressState.</summary>
        public void SetIconState(EIconState state)
        {
            TaskbarItemInfo.ProgressState = (TaskbarItemProgressState)state;
        }
    }
}
