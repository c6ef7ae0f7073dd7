using System;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application job done event.
    /// </summary>
    public class JobDoneEventArgs : EventArgs
    {
        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.JobDoneEventArgs"/> class.
        /// </summary>
        internal JobDoneEventArgs() { }
        #endregion
    }
}
