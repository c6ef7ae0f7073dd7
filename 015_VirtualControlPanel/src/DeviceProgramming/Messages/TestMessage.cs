namespace DeviceProgramming
{
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Enums;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// A message whose reply did not arrive in time, queued again at the front (RouteRoutable) so
    /// it is sent once more; the raw reply goes to the processor's byte handler.
    /// </summary>
    internal class TestMessage : ISendMessage
    {
        private readonly IRoutableMessage message;
        private readonly ByteMessageHandler dataCallback;

        public TestMessage(IRoutableMessage message, ByteMessageHandler dataCallback)
        {
            this.message = message;
            this.dataCallback = dataCallback;
        }

        public EMessageType MessageType => EMessageType.Test;

        public ELanguage Language => this.message.Language;

        public bool AddEOL { get => this.message.AddEOL; set => this.message.AddEOL = value; }

        public uint? EtherCATAddress { get => this.message.EtherCATAddress; set => this.message.EtherCATAddress = value; }

        public string GetContent() => this.message.GetContent();

        public int GetPostDelay() => this.message.GetPostDelay();

        public int GetPriority() => this.message.GetPriority();

        public void SetPriority(int index) => this.message.SetPriority(index);

        public ReceivedMessageCallback GetCallerCallback() => this.message.GetCallerCallback();

        internal IRoutableMessage GetMessage() => this.message;

        internal ByteMessageHandler GetDataCallback() => this.dataCallback;
    }
}
