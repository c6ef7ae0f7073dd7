using System;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about package sub item state changed event.
    /// </summary>
    public class SubItemStateChangedEventArgs
    {
        /// <summary>
        /// Readonly, so every handler sees the same requested state; the sub item is not carried by
        /// these args.
        /// </summary>
        private readonly bool requested;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.SubItemStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="requested">if set to <c>true</c> the primary item will be added to the set of items required for installation.</param>
        internal SubItemStateChangedEventArgs(bool requested)
        {
            // True means the sub item will be required; false means it will not.
            this.requested = requested;
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// if set to <c>true</c> the item will be required.
        /// </summary>
        public bool Requested { get { return this.requested; } }
        #endregion
    }
}
