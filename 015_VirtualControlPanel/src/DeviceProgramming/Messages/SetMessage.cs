/*
 * Adapts a SendSetMessage to NumberedMessage, with the same arguments QueryMessage passes for
 * queries.
 */
namespace DeviceProgramming
{
    using VirtualControlPanel.DeviceAccess.PublicMessages;

    /// <summary>
    /// A SendSetMessage as the engine routes it.
    /// </summary>
    internal class SetMessage : NumberedMessage
    {
        public SetMessage(SendSetMessage message, int number)
            : base(message, number, message.GetContentMessage(), message.delay, message.GetSourceMessage(), message.IsFlagEnabled(), message.IsInteractive)
        {
        }

        /// <summary>
        /// True when the set's reply is not awaited, as given by IsFlagEnabled.
        /// </summary>
        public bool IsReady() => this.IsSuppressed();
    }
}
