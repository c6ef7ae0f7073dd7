using System;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about user requesting item state change event.
    /// </summary>
    public class UserRequestItemStateEventArgs
    {
        /// <summary>
        /// Writable through a public setter, so any handler can change the requested state.
        /// </summary>
        private bool requested;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.UserRequestItemStateEventArgs"/> class.
        /// </summary>
        /// <param name="requestedState">if set to <c>true</c> the primary item will be added to the set of items required for installation.</param>
        public UserRequestItemStateEventArgs(bool requestedState)
        {
            // Later handlers see any change made by earlier handlers, not necessarily the value
            // the sender passed in.
            this.RequestedState = requestedState;
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// if set to <c>true</c> the primary item will be added to the set of items required for installation.
        /// </summary>
        public bool RequestedState { get { return this.requested; } set { this.requested = value; } }
        #endregion
    }
}
