using System;
using MahApps.Metro.Controls;
using PackageManager.GUI.Events;
using PackageManager.GUI.Events.EventAggregator;

namespace PackageManager.GUI
{
  /// <summary>
  /// The installer's main window: the workspace view, shown by the bootstrapper application;
  /// Closing and ShowWindowEvent reach the workspace view model, and the progress view's
  /// bring-to-front request activates it.
  /// </summary>
  internal partial class MainWindow : MetroWindow, IMainWindow
  {
    public event ShowWindowEventHandler ShowWindowEvent;

    public MainWindow()
    {
      InitializeComponent();
      EventsManager.Instance.eventHanlder.GetEvent<BringToFrontEvent>().Subscribe(OnBringToFront);
    }

    public void SetTitle(string title)
    {
      Title = title;
    }

    public void PublishShowWindow()
    {
      ShowWindowEvent?.Invoke(new ShowWindowEventArgs());
    }

    private void OnBringToFront(bool bringToFront)
    {
      Dispatcher.BeginInvoke(new Action(() => Activate()));
    }
  }
}
