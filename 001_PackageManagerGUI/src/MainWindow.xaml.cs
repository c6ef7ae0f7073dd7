using MahApps.Metro.Controls;
using PackageManager.GUI.Events;

namespace PackageManager.GUI
{
  /// <summary>
  /// The installer's main window: the workspace view, titled and shown by the bootstrapper
  /// application; Closing and ShowWindowEvent reach the workspace view model.
  /// </summary>
  internal partial class MainWindow : MetroWindow, IMainWindow
  {
    public event ShowWindowEventHandler ShowWindowEvent;

    public MainWindow()
    {
      InitializeComponent();
    }

    public void SetTitle(string title)
    {
      Title = title;
    }

    public void PublishShowWindow()
    {
      ShowWindowEvent?.Invoke(new ShowWindowEventArgs());
    }
  }
}
