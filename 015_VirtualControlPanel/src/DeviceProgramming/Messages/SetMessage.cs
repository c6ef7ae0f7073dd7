namespace DeviceProgramming
{
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.Enums;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// A SendSetMessage as the engine routes it: numbered in send order, with its own routing
    /// state. Content, delays, status reader and flags are read from the wrapped message.
    /// </summary>
    internal class SetMessage : IRoutableMessage
    {
        private readonly SendSetMessage message;
        private readonly int number;
        private readonly StateFlags state = new StateFlags();

        public SetMessage(SendSetMessage message, int number)
        {
            this.message = message;
            this.number = number;
        }

        public EMessageType MessageType => this.message.MessageType;

        public ELanguage Language => this.message.Language;

        public bool AddEOL { get => this.message.AddEOL; set => this.message.AddEOL = value; }

        public uint? EtherCATAddress { get => this.message.EtherCATAddress; set => this.message.EtherCATAddress = value; }

        public string GetContent() => this.message.GetContentMessage()?.GetContent();

        public int GetPostDelay() => this.message.delay.PostDelay;

        public int GetPreDelay() => this.message.delay.PreDelay;

        public int GetPriority() => this.message.GetPriority();

        public void SetPriority(int index) => this.message.SetPriority(index);

        public ReceivedMessageCallback GetCallerCallback() => this.message.GetCallerCallback();

        public IStatusReader GetStatusReader() => this.message.GetSourceMessage();

        /// <summary>
        /// True when the reply to this message is not awaited (the options' suppressed flag).
        /// </summary>
        public bool IsReady() => this.message.IsFlagEnabled();

        public StateFlags Route() => this.state;

        /// <summary>
        /// Only messages the user started are reported to the SendSetMessageEvent listeners.
        /// </summary>
        public bool IsRoutable() => this.message.IsInteractive;

        public int GetRetryCount() => 0;

        public override string ToString() => this.number + ": " + this.GetContent();
    }
}
