using System;

namespace App.Curves
{
    /// <summary>
    /// Defines the <see cref="IdleEventArgs" />
    /// </summary>
    internal class IdleEventArgs : EventArgs
    {
        /// <summary>
        /// Raised when a non-repeating run finishes a step and waits.
        /// </summary>
        public IdleEventArgs()
        {
        }
    }
}
