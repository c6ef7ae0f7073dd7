namespace DeviceProgramming
{
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Enums;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// A TestMessage as the engine routes it: the first message's content, delays and status
    /// reader, with its own routing state and the byte handler that takes the raw reply.
    /// </summary>
    internal class RetestMessage : IRoutableMessage
    {
        private readonly TestMessage test;
        private readonly StateFlags state = new StateFlags();

        public RetestMessage(TestMessage test)
        {
            this.test = test;
        }

        public EMessageType MessageType => this.test.MessageType;

        public ELanguage Language => this.test.Language;

        public bool AddEOL { get => this.test.AddEOL; set => this.test.AddEOL = value; }

        public uint? EtherCATAddress { get => this.test.EtherCATAddress; set => this.test.EtherCATAddress = value; }

        public string GetContent() => this.test.GetContent();

        public int GetPostDelay() => this.test.GetPostDelay();

        public int GetPreDelay() => this.GetMessage() is NumberedMessage sent ? sent.GetPreDelay() : 0;

        public int GetPriority() => this.test.GetPriority();

        public void SetPriority(int index) => this.test.SetPriority(index);

        public ReceivedMessageCallback GetCallerCallback() => this.test.GetCallerCallback();

        public IStatusReader GetStatusReader() => this.GetMessage().GetStatusReader();

        /// <summary>
        /// The message that was sent first and whose reply this one reads again.
        /// </summary>
        public IRoutableMessage GetMessage() => this.test.GetMessage();

        public ByteMessageHandler GetDataCallback() => this.test.GetDataCallback();

        public StateFlags Route() => this.state;

        public bool IsRoutable() => this.GetMessage().IsRoutable();

        public int GetRetryCount() => this.GetMessage().GetRetryCount() + 1;

        public override string ToString() => this.GetMessage().ToString();
    }
}
