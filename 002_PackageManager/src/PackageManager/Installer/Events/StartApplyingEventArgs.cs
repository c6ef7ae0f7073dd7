using System;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application start applying event.
    /// </summary>
    public class StartApplyingEventArgs : EventArgs
    {
        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.StartApplyingEventArgs"/> class.
        /// </summary>
        internal StartApplyingEventArgs() { }
        #endregion
    }
}
