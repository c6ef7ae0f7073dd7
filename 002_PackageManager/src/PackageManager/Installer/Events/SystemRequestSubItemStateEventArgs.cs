using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about require sub item state changed event.
    /// </summary>
    public class SystemRequestSubItemStateEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly because this request comes from the system; compare the user request args,
        /// whose value handlers can change.
        /// </summary>
        private readonly bool requested;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.SystemRequestSubItemStateEventArgs"/> class.
        /// </summary>
        /// <param name="requested">if set to <c>true</c> the primary item will be added to the set of items required for installation.</param>
        internal SystemRequestSubItemStateEventArgs(bool requested)
        {
            // True means the sub item will be added to the set of items required for installation.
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
