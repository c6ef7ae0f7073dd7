using System;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about user requesting package sub item state change event.
    /// </summary>
    public class UserRequestSubItemStateEventArgs
    {
        /// <summary>
        /// Writable through a public setter, so a handler can change the requested sub item state.
        /// </summary>
        private bool requested;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.UserRequestSubItemStateEventArgs"/> class.
        /// </summary>
        /// <param name="requested">if set to <c>true</c> the required state is to be requested.</param>
        public UserRequestSubItemStateEventArgs(bool requested)
        {
            // Set through the public property, so the constructor and any handler that changes the
            // value share one path.
            this.Requested = requested;
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// if set to <c>true</c> the primary item will be added to the set of items required for installation.
        /// </summary>
        public bool Requested { get { return this.requested; } set { this.requested = value; } }
        #endregion
    }
}
