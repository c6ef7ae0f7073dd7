using System;

namespace App.Curves
{
    /// <summary>
    /// Defines the <see cref="CompletedEventArgs" />
    /// </summary>
    internal class CompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Raised only by Complete, not by the end of the last pass.
        /// </summary>
        public CompletedEventArgs()
        {
        }
    }
}
