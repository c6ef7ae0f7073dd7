namespace DeviceProgramming
{
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Enums;
    using VirtualControlPanel.DeviceAccess.Models;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// A SendSetMessage or SendQueryMessage as the engine routes it: numbered in send order, with
    /// its own routing state. Content, delays, status reader and flags are the wrapped message's.
    /// </summary>
    internal abstract class NumberedMessage : IRoutableMessage
    {
        private readonly ISendMessage message;
        private readonly int number;
        private readonly IProgramContent content;
        private readonly Delay delay;
        private readonly IStatusReader statusReader;
        private readonly bool suppressed;
        private readonly bool interactive;
        private readonly StateFlags state = new StateFlags();

        protected NumberedMessage(ISendMessage message, int number, IProgramContent content, Delay delay, IStatusReader statusReader, bool suppressed, bool interactive)
        {
            this.message = message;
            this.number = number;
            this.content = content;
            this.delay = delay;
            this.statusReader = statusReader;
            this.suppressed = suppressed;
            this.interactive = interactive;
        }

        public EMessageType MessageType => this.message.MessageType;

        public ELanguage Language => this.message.Language;

        public bool AddEOL { get => this.message.AddEOL; set => this.message.AddEOL = value; }

        public uint? EtherCATAddress { get => this.message.EtherCATAddress; set => this.message.EtherCATAddress = value; }

        public string GetContent() => this.content?.GetContent();

        public int GetPostDelay() => this.delay.PostDelay;

        public int GetPreDelay() => this.delay.PreDelay;

        public int GetPriority() => this.message.GetPriority();

        public void SetPriority(int index) => this.message.SetPriority(index);

        public ReceivedMessageCallback GetCallerCallback() => this.message.GetCallerCallback();

        public IStatusReader GetStatusReader() => this.statusReader;

        /// <summary>
        /// True when the reply to this message is not awaited (the options' suppressed flag).
        /// </summary>
        protected bool IsSuppressed() => this.suppressed;

        public StateFlags Route() => this.state;

        /// <summary>
        /// Only messages the user started are reported to the SendSetMessageEvent and
        /// SendQueryMessageEvent listeners.
        /// </summary>
        public bool IsRoutable() => this.interactive;

        public int GetRetryCount() => 0;

        public override string ToString() => this.number + ": " + this.GetContent();
    }
}
