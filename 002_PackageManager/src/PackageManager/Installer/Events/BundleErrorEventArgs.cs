using System;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bundle error event.
    /// </summary>
    public class BundleErrorEventArgs: EventArgs
    {
        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageManager.Installer.Events.BundleErrorEventArgs"/> class.
        /// </summary>
        /// <param name="message">The error message.</param>
        internal BundleErrorEventArgs(String message)
        {
            // The message is stored as given, so null or empty is passed through unchanged.
            this.Message = message;
        }
        #endregion

        #region > Constructor Properties <
        /// <summary>
        /// The error message.
        /// </summary>
        public String Message { get; private set; }
        #endregion
    }
}
