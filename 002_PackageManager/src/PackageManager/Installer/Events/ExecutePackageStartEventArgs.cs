using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application execute package start event.
    /// </summary>
    public class ExecutePackageStartEventArgs: EventArgs
    {
        /// <summary>
        /// The mapped package type; to find the engine package id, look in ExecutedPackages once
        /// the package has ended.
        /// </summary>
        private Enums.EPackage itemType;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.ExecutePackageStartEventArgs"/> class.
        /// </summary>
        /// <param name="itemType">Type of the package executed.</param>
        internal ExecutePackageStartEventArgs(Enums.EPackage itemType)
        {
            // Fixed after construction, because the setter is private.
            this.PackageType = itemType;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// Type of the package executed.
        /// </summary>
        public Enums.EPackage PackageType { get { return this.itemType; } private set { this.itemType = value; } }

        #endregion
    }
}
