using System;

namespace App.Curves
{
    /// <summary>
    /// Defines the <see cref="StoppedEventArgs" />
    /// </summary>
    internal class StoppedEventArgs : EventArgs
    {
        /// <summary>
        /// Raised after a run stops, whether by Stop or after the final pass.
        /// </summary>
        public StoppedEventArgs()
        {
        }
    }
}
