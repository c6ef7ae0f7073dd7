/*
 * Event arguments with no data; raising the event is the only signal.
 */
using System;

namespace PackageManager.GUI.Events
{
  internal class ShowWindowEventArgs : EventArgs
  {
    #region Constructor
    public ShowWindowEventArgs() { }
    #endregion
  }
}
