using System;
using System.Windows;
using System.Windows.Shell;
using FenleVik.CoreHelpers.BootstrapCore;
using MahApps.Metro.Controls;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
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
            ContentRendered += MainWindow_ContentRendered;
        }

        /// <summary>
        /// The bus monitor (on GUIRenderedEvent) and the register tree look their flyouts up in
        /// Application.Current.MainWindow, which App has set to this window before showing it.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            ContainerManager.Resolve<IRegisterTree>().Initialize(show => registerTreeButton.Visibility = show ? Visibility.Visible : Visibility.Collapsed);
            EventsManager.Instance.eventHanlder.GetEvent<GUIRenderedEvent>().Publish(true);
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
