using System;
using PackageManager.Installer.PackageContainers;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application execute package progress changed event.
    /// </summary>
    public class ExecutePackageProgressChangedEventArgs: EventArgs
    {
        /// <summary>
        /// The engine's per-package percentage, stored without range checks or clamping.
        /// </summary>
        private int progress;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.ExecutePackageProgressChangedEventArgs"/> class.
        /// </summary>
        /// <param name="progress">The percent indicating the progress.</param>
        internal ExecutePackageProgressChangedEventArgs(int progress)
        {
            // Set only here, because the setter is private, so the value cannot change while the
            // event is being handled.
            this.Progress = progress;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// The percent indicating the progress.
        /// </summary>
        public int Progress { get { return this.progress; } private set { this.progress = value; } }

        #endregion
    }
}
