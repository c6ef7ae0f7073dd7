/*
 * Pairs a received reply with its validation callback. The write and read times are kept on the
 * received object rather than on the dispatcher, so times set through the dispatcher are the ones
 * the validator sees.
 */
namespace DeviceProgramming
{
    using System;
    using VirtualControlPanel.DeviceAccess.InternalMessages;

    /// <summary>
    /// A reply waiting in the answer queue: Flush hands the validation to the message's
    /// validator, the programming's response handler.
    /// </summary>
    internal class ResponseDispatcher : ITimestampedMessage
    {
        private readonly ValidateReceivedMessageCallback validator;
        private readonly IValidateReceivedMessage received;

        public ResponseDispatcher(ValidateReceivedMessageCallback validator, IValidateReceivedMessage received)
        {
            this.validator = validator;
            this.received = received;
        }

        public IValidateReceivedMessage GetValidator() => this.received;

        /// <summary>
        /// Hands over the same object that GetValidator returns, so an answer the validator
        /// replaces with SetAnswer also shows through GetValidator afterwards.
        /// </summary>
        public void Flush() => this.validator(this.received);

        public DateTime WriteTime() => this.received.GetWriteTime();

        public void WriteTime(DateTime writeTime) => this.received.SetWriteTime(writeTime);

        public DateTime ReadTime() => this.received.GetReadTime();

        public void ReadTime(DateTime readTime) => this.received.SetReadTime(readTime);

        /// <summary>
        /// Fixed at int.MaxValue, unlike DataDispatcher, which takes its retest message's priority.
        /// </summary>
        public int GetPriority() => int.MaxValue;
    }
}
