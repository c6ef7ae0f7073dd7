using System;

namespace App.Setup
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// carries no event data.
    /// </summary>
    internal class EmptyEventArgs : EventArgs
    {
        #region " Empty Constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:App.Setup.EmptyEventArgs"/> class.
        /// </summary>
        public EmptyEventArgs() { }
        #endregion
    }
}
