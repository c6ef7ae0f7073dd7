using VirtualControlPanel.DeviceAccess;

namespace Internal
{
    /// <summary>
    /// Stores channel data and access
    /// </summary>
    internal class ChannelBinding
    {
        /// <summary>
        /// Device access
        /// </summary>
        private readonly IBaseDeviceAccess deviceAccess;

        /// <summary>
        /// Channel data
        /// </summary>
        private readonly ChannelSession session;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelBinding"/> class.
        /// </summary>
        /// <param name="channel">Channel data.</param>
        /// <param name="deviceAccess">Device Access.</param>
        public ChannelBinding(ChannelSession channel, IBaseDeviceAccess deviceAccess) 
        {
            // Pairs a session with a device access; both are fixed for the object's life.
            this.session = channel;
            this.deviceAccess = deviceAccess;
        }

        /// <summary>
        /// Gets the device access.
        /// </summary>
        public IBaseDeviceAccess GetDeviceAccess()
        {
            return this.deviceAccess;
        }

        /// <summary>
        /// Gets the channel data
        /// </summary>
        public ChannelSession GetSession()
        {
            return this.session;
        }
    }
}
