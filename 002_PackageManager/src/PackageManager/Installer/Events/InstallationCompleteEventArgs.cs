using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application installation complete event.
    /// </summary>
    public class InstallationCompleteEventArgs : EventArgs
    {
        #region " Empty Constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.InstallationCompleteEventArgs"/> class.
        /// </summary>
        internal InstallationCompleteEventArgs() { }
        #endregion
    }
}
