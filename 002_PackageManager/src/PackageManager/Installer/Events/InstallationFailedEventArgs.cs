using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application installation failed event.
    /// </summary>
    public class InstallationFailedEventArgs
    {
        /// <summary>
        /// Readonly, so every handler sees the same value; this type does not derive from
        /// EventArgs.
        /// </summary>
        private readonly bool isElevationFailed;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.InstallationFailedEventArgs"/> class.
        /// </summary>
        /// <param name="isElevationFailed">if set to <c>true</c> the action failed due to network or computer restrictions which could interact as elevation failed.</param>
        internal InstallationFailedEventArgs(bool isElevationFailed)
        {
            // True marks failures that look like a failed elevation, including ones caused by
            // network or computer restrictions; false marks any other failure.
            this.isElevationFailed = isElevationFailed;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// if set to <c>true</c> the action failed due to network or computer restrictions which could interact as elevation failed.
        /// </summary>
        public bool IsElevationFailed { get { return this.isElevationFailed; } }

        #endregion
    }
}
