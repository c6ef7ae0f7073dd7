using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    /// <summary>
    /// The interface defines the public methods to access a send message's content, delay, priority and callback
    /// </summary>
    public interface ISendMessage : IMessage,IPCObject
    {
        string GetContent();

        /// <summary>
        /// Wait applied after the message is sent, before the next one.
        /// </summary>
        int GetPostDelay();

        /// <summary>
        /// Sets the message's order in the send queue.
        /// </summary>
        void SetPriority(int index);

        ReceivedMessageCallback GetCallerCallback();
        VirtualControlPanel.Products.Enums.ELanguage Language { get; }

        /// <summary>
        /// When true, an end-of-line is appended to the content when sent.
        /// </summary>
        bool AddEOL { get; set; }

        /// <summary>
        /// Null when the message has no EtherCAT address.
        /// </summary>
        System.UInt32? EtherCATAddress { get; set; }
    }
}
