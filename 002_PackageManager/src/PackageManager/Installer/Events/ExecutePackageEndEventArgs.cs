using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application execute package end event.
    /// </summary>
    public class ExecutePackageEndEventArgs: EventArgs
    {
        /// <summary>
        /// Identifies the package by its mapped type, not by the engine package id, which is not
        /// carried here.
        /// </summary>
        private Enums.EPackage itemType;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.ExecutePackageEndEventArgs"/> class.
        /// </summary>
        /// <param name="itemType">Type of the package executed.</param>
        internal ExecutePackageEndEventArgs(Enums.EPackage itemType)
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
