using System;
using PackageManager.Installer.Enums;

namespace App.Setup
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about canceled event.
    /// </summary>
    internal class CancelRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Written only through SetCanceledBy, which is called only by the constructor, so the value
        /// is fixed after construction.
        /// </summary>
        private ECanceledBy canceledBy;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:App.Setup.CancelRequestedEventArgs"/> class.
        /// </summary>
        /// <param name="canceledBy">The participant canceled its operation.</param>
        public CancelRequestedEventArgs(ECanceledBy canceledBy)
        {
            // Routing through a private setter keeps GetCancelledBy the only public access to the
            // value.
            this.SetCanceledBy(canceledBy);
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// The participant canceled its operation.
        /// </summary>
        public ECanceledBy GetCancelledBy() { return canceledBy; }
        /// <summary>
        /// Private and called only from the constructor, so it cannot be called again to change the
        /// value later.
        /// </summary>
        private void SetCanceledBy(ECanceledBy arg){ canceledBy = arg; }
        #endregion
    }
}
