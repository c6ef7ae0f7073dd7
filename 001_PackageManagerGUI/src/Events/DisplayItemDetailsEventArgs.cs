/*
 * Event arguments that carry a single EItem value, set by the constructor; the field is public, so
 * it can also be reassigned later.
 */
using PackageManager.Installer.Enums;
using System;

namespace PackageManager.GUI.Events
{
  internal class DisplayItemDetailsEventArgs : EventArgs
  {
    #region Properties
    public EItem Item;
    #endregion

    #region Constructor
    public DisplayItemDetailsEventArgs(EItem item)
    {
      Item = item;
    }
    #endregion
  }
}
