using System;
using System.Collections.Generic;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application executed event.
    /// </summary>
    public class ExecutedEventArgs
    {
        /// <summary>
        /// Holds a reference to the caller's dictionary, not a copy, so later changes by either
        /// side are seen by both.
        /// </summary>
        private readonly IDictionary<Enums.EPackage, PackageContainers.IExecutedPackage> executedPackages;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.ExecutedEventArgs"/> class.
        /// </summary>
        /// <param name="executedPackages">The executed packages.</param>
        internal ExecutedEventArgs(IDictionary<Enums.EPackage, PackageContainers.IExecutedPackage> executedPackages)
        {
            // Null is accepted and then exposed unchanged by ExecutedPackages.
            this.executedPackages = executedPackages;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// The executed packages.
        /// </summary>
        public IDictionary<Enums.EPackage, PackageContainers.IExecutedPackage> ExecutedPackages { get { return this.executedPackages; } }

        #endregion
    }
}
