/*
 * Adapts a SendQueryMessage to NumberedMessage, which then serves the query's content, delays and
 * status reader.
 */
namespace DeviceProgramming
{
    using VirtualControlPanel.DeviceAccess.PublicMessages;

    /// <summary>
    /// A SendQueryMessage as the engine routes it.
    /// </summary>
    internal class QueryMessage : NumberedMessage
    {
        public QueryMessage(SendQueryMessage message, int number)
            : base(message, number, message.GetContentMessage(), message.delay, message.GetSourceMessage(), message.IsFlagEnabled(), message.IsInteractive)
        {
        }

        /// <summary>
        /// True at once when the reply is not awaited.
        /// </summary>
        public bool IsReadyNow() => this.IsSuppressed();
    }
}
