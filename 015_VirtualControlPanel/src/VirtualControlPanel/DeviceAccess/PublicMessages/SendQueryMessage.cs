/*
 * Represents an outgoing query. It wraps the command content, the status reader used to validate
 * the reply, and the settings taken from MessageOptions. The constructor resolves the pre and post
 * delays, normalizes the command's line endings in place, and copies the callback, priority,
 * suppressed flag and interactive mode. After construction, the priority, the EtherCAT address and
 * the end-of-line switch can be changed from outside.
 */
using System;
using DeviceProgramming;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    public class SendQueryMessage : ISendMessage, IPCObject
    {
        private const Int32 INT32_MAXVALUE = 2147483647;

        private ReceivedMessageCallback _callback;

        private Boolean _flagEnabled;
        private UInt32? _etherCATAddress;
        private Boolean _addEOL;
        private ELanguage _language;

        private readonly IProgramContent _command;

        private readonly IStatusReader _validationMessage;

        internal Models.Delay delay;

        private Int32 _priority;

        private Boolean _interactive;


        /// <summary>
        /// Command and MessageOptions must be non-null, since both are dereferenced in the first
        /// two statements.
        /// </summary>
        internal SendQueryMessage(IProgramContent Command, IStatusReader ValidationMessage, MessageOptions MessageOptions)
        {
            this.Language = Command.GetLanguage();

            this.Callback = MessageOptions.Callback;

            this._command = Command;

            // Delays start from the command's own values, and each is replaced separately by a
            // non-null option value; whatever is still null becomes 0. Example: a command with pre
            // 100 and post null, combined with options pre null and post 50, gives pre 100 and
            // post 50.
            Int32? postDelay = this._command?.GetPostDelay();
            Int32? preDelay = this._command?.GetPreDelay();

            if (MessageOptions.PreDelay != null)
                preDelay = MessageOptions.PreDelay;

            if (MessageOptions.PostDelay != null)
                postDelay = MessageOptions.PostDelay;

            // Models.Delay takes the post delay first and the pre delay second.
            this.delay = new Models.Delay(postDelay ?? 0, preDelay ?? 0);

            // Changes the caller's command object itself, so GetContent returns the normalized
            // text.
            this._command.SetContent(LineEndings.WithLineEnding(this._command?.GetContent(), this._command.GetLanguage()));

            this._validationMessage = ValidationMessage;

            this._priority = MessageOptions.Priority;

            this.FlagEnabled = MessageOptions.IsSuppressedFlag();

            this.IsInteractive = MessageOptions.IsInteractive;
        }

        public String GetContent()
        {
            return this._command.GetContent();
        }

        internal IProgramContent GetContentMessage()
        {
            return this._command;
        }

        public Int32 GetPostDelay() => this.delay.PostDelay;

        internal IStatusReader GetSourceMessage()
        {
            return this._validationMessage;
        }

        public Int32 GetPriority()
        {
            return this._priority;
        }

        /// <summary>
        /// Replaces the value taken from MessageOptions.Priority, with no range check.
        /// </summary>
        public void SetPriority(Int32 index)
        {
            this._priority = index;
        }

        public ReceivedMessageCallback GetCallerCallback()
        {
            return this.Callback;
        }

        internal Boolean IsFlagEnabled()
        {
            return this.FlagEnabled;
        }

        #region Internals

        private ReceivedMessageCallback Callback
        {
            get { return this._callback; }
            set { this._callback = value; }
        }


        private Boolean FlagEnabled
        {
            get { return this._flagEnabled; }
            set { this._flagEnabled = value; }
        }

        #endregion



        #region ExternalAPIMethods

        public EMessageType MessageType => EMessageType.SendQueryMessage;

        /// <summary>
        /// The constructor sets neither this nor AddEOL, so they start as null and false until
        /// assigned.
        /// </summary>
        public UInt32? EtherCATAddress
        {
            get
            {
                return this._etherCATAddress;
            }
            set
            {
                this._etherCATAddress = value;
            }
        }

        public Boolean AddEOL
        {
            get
            {
                return this._addEOL;
            }
            set
            {
                this._addEOL = value;
            }
        }

        public ELanguage Language { get => _language; private set => this._language = value; }

        #endregion

        internal Boolean IsInteractive
        {
            get { return this._interactive; }
            private set { this._interactive = value; }
        }
    }
}
