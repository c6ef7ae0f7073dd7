using System;
using PackageManager.Installer.PackageContainers;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application execute overall progress changed event.
    /// </summary>
    public class ExecuteOverallProgressChangedEventArgs: EventArgs
    {
        /// <summary>
        /// A percentage taken from the engine as reported, with no clamping to zero through one
        /// hundred.
        /// </summary>
        private int overallProgress;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.ExecuteOverallProgressChangedEventArgs"/> class.
        /// </summary>
        /// <param name="overallProgress">The percent indicating the overall progress.</param>
        internal ExecuteOverallProgressChangedEventArgs(int overallProgress)
        {
            // The private setter keeps the value fixed after construction.
            this.OverallProgress = overallProgress;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// The percent indicating the overall progress.
        /// </summary>
        public int OverallProgress { get { return this.overallProgress; } private set { this.overallProgress = value; } }

        #endregion
    }
}
