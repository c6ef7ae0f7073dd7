using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    /// <summary>
    /// The interface defines the message type shared by all messages
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Lets handlers tell messages apart without casting to the concrete type.
        /// </summary>
        EMessageType MessageType { get; }


    }
}
