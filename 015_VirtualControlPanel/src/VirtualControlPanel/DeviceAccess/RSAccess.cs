using System;
using VirtualControlPanel.Communications;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.DeviceAccess
{
    /// <summary>
    /// This class handles all the transmitions between application and device, encapsulating the communication channel.
    /// It will lock the communication in a queue to avoid concurrency messages, so it can be shared in the middle of other classes. 
    /// Because of this characteristic, this class can work in both sinchronous and asynchronous messages.
    /// </summary>
    public class RSAccess : BaseAccess, IRSAccess
    {
        /// <summary>
        /// Constructor of RS access to a device.
        /// </summary>
        /// <param name="channel">Channel of communication to be used.</param>
        public RSAccess(IClient channel)
            : base(channel)
        {
        }

        /// <summary>
        /// Only takes effect when the channel is an RSClient; on any other channel type the call
        /// does nothing and reports no error.
        /// </summary>
        public void SetBaudRate(Int32 BaudRate)
        {
            // The "as" cast yields null instead of throwing when the channel is not an RSClient.
            RSClient RSChannel = Channel as RSClient;
            if (RSChannel != null)
	            RSChannel.SetBaudRate(BaudRate);
        }
    }
}
