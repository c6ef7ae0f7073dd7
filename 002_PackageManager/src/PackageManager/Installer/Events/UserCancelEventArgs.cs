using System;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application user cancel event.
    /// </summary>
    public class UserCancelEventArgs:EventArgs
    {
        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.UserCancelEventArgs"/> class.
        /// </summary>
        internal UserCancelEventArgs() { }
        #endregion
    }
}
