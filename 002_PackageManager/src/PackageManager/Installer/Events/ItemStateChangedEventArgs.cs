using System;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about package state changed event.
    /// </summary>
    public class ItemStateChangedEventArgs
    {
        /// <summary>
        /// Readonly, so every handler sees the same requested state; the item itself is not carried
        /// by these args.
        /// </summary>
        private readonly bool requested;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.ItemStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="requested">if set to <c>true</c> the primary item will be added to the set of items required for installation.</param>
        internal ItemStateChangedEventArgs(bool requested)
        {
            // True means the primary item joins the set of items required for installation.
            this.requested = requested;
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// Item state.
        /// </summary>
        public bool Requested { get { return this.requested; } }
        #endregion
    }
}
