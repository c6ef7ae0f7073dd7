using System;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    /// <summary>
    /// The interface defines the public methods to access a received message's validation text, acceptance and timing
    /// </summary>
    public interface IReceivedMessage : IMessage
    {
        /// <summary>
        /// Reply text used to decide acceptance, which may differ from the original text.
        /// </summary>
        string GetReceivedValidationMessage();

        string GetReceivedValidationOriginalMessage();

        bool IsCommandAccepted();

        /// <summary>
        /// Both times together give the round trip, from write until the reply is read.
        /// </summary>
        DateTime WriteTime { get; }
        DateTime ReadTime { get; }
        
    }
}
