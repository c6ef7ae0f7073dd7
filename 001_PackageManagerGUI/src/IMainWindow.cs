/*
 * Contract for the main window as the rest of the GUI sees it: setting the title, showing, hiding
 * and publishing a show event, plus the Closing and ShowWindowEvent events.
 */
using PackageManager.GUI.Events;
using System.ComponentModel;
using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.GUI
{
  internal interface IMainWindow : IConstant
  {
    #region Methods
    void SetTitle(string title);

    void Show();

    void PublishShowWindow();

    void Hide();
    #endregion

    #region Events
    event CancelEventHandler Closing;

    event ShowWindowEventHandler ShowWindowEvent;
    #endregion
  }
}
