namespace DeviceProgramming
{
    using System.Collections.Generic;
    using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
    using VirtualControlPanel.DeviceAccess.PublicMessages;

    internal abstract partial class ProgrammingBase
    {
        /// <summary>
        /// The base does not chain (IsProtocolSupportChaining is false): like an unsupported
        /// command, each message's caller gets a failed reply and nothing is sent.
        /// </summary>
        public virtual bool SendChainingMessage(IEnumerable<ISendMessage> messages, MessageOptions options)
        {
            foreach (var message in messages)
            {
                this.NotifyQueryFailure(options);
            }
            return false;
        }

        public virtual ISendMessage GetSendChainingMessage(IEnumerable<ISendMessage> messages, MessageOptions options)
        {
            foreach (var message in messages)
            {
                this.NotifyQueryFailure(options);
            }
            return null;
        }
    }
}
