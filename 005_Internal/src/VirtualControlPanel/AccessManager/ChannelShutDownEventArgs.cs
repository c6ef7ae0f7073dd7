using System;

namespace VirtualControlPanel.AccessManager
{
    /// <summary>
    /// Channel shut down event arguments
    /// </summary>
    public class ChannelShutDownEventArgs : EventArgs
    {
        /// <summary>
        /// Channel key.
        /// </summary>
        private Guid key;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelShutDownEventArgs"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        public ChannelShutDownEventArgs(Guid key)
        {
            // The setter is private, so the key cannot change after the event is raised.
            this.Key = key;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public Guid Key 
        { 
            get
            {
                return this.key;
            }

            private set
            {
                this.key = value;
            }
        }
    }
}
