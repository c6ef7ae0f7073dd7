namespace DeviceProgramming
{
    using System;

    /// <summary>
    /// Raw reply bytes to a retest: Flush hands them to the processor's byte handler on the
    /// sending thread.
    /// </summary>
    internal class DataDispatcher : ITimestampedMessage
    {
        private readonly ByteMessageHandler handler;
        private readonly byte[] data;
        private readonly RetestMessage message;
        private DateTime writeTime;
        private DateTime readTime;

        public DataDispatcher(ByteMessageHandler handler, byte[] data, RetestMessage message)
        {
            this.handler = handler;
            this.data = data;
            this.message = message;
        }

        public void Flush() => this.handler(this.data, this.message);

        public DateTime WriteTime() => this.writeTime;

        public void WriteTime(DateTime writeTime) => this.writeTime = writeTime;

        public DateTime ReadTime() => this.readTime;

        public void ReadTime(DateTime readTime) => this.readTime = readTime;

        public int GetPriority() => this.message.GetPriority();
    }
}
