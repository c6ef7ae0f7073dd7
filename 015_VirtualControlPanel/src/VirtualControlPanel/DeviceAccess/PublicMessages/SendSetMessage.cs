/*
 * Represents an outgoing set command and is built like the query message. It wraps the command
 * content and the status reader used to validate the reply, resolves the pre and post delays,
 * normalizes the command's line endings in place, and copies the callback, priority, suppressed
 * flag and interactive mode from MessageOptions. It also accepts missing options and exposes a
 * callback list alongside the single callback.
 */
using System;
using System.Collections.Generic;
using DeviceProgramming;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.DeviceAccess.PublicMessages
{
    public class SendSetMessage : ISendMessage, IPCObject
    {
        private const Int32 INT32_MAXVALUE = 2147483647;

        private ReceivedMessageCallback _callback;
        private IEnumerable<ReceivedMessageCallback> _callbackList;

        private ELanguage _language;
        private Boolean _addEOL;

        private UInt32? _etherCATAddress;

        private readonly Boolean _flagEnabled;

        private Int32 _priority;

        private readonly IStatusReader _validationMessage;

        private readonly IProgramContent _command;

        private Boolean _interactive;

        internal Models.Delay delay;

        internal SendSetMessage(IProgramContent Command, IStatusReader ValidationMessage, MessageOptions MessageOptions)
        {
            // A null MessageOptions is replaced with a new default instance, so every setting
            // below comes from that instance instead of throwing.
            if (MessageOptions == null)
                MessageOptions = new MessageOptions();

            // Command has no such fallback. GetLanguage is called on it here, so a null Command
            // throws before any of the null-conditional calls below run.
            this.Language = Command.GetLanguage();

            this.Callback = MessageOptions.Callback;
            // The list starts null and only the private setter can change it, so callers of
            // GetAllCallerCallbacks must handle a null result.
            this.CallbackList = null;

            this._command = Command;

            // Each delay is replaced by its option only when that option is non-null, and a
            // remaining null becomes 0. Example: a command with pre null and post 200, combined
            // with options pre 30 and post null, gives pre 30 and post 200.
            Int32? postDelay = this._command?.GetPostDelay();
            Int32? preDelay = this._command?.GetPreDelay();

            if (MessageOptions.PreDelay != null)
                preDelay = MessageOptions.PreDelay;

            if (MessageOptions.PostDelay != null)
                postDelay = MessageOptions.PostDelay;

            // The argument order is post delay first, then pre delay.
            this.delay = new Models.Delay(postDelay ?? 0, preDelay ?? 0);

            this._command?.SetContent(LineEndings.WithLineEnding(this._command?.GetContent(), this._command.GetLanguage()));

            this._validationMessage = ValidationMessage;

            this._priority = MessageOptions.Priority;

            // Kept in a readonly field, so the suppressed-flag setting cannot change after
            // construction.
            this._flagEnabled = MessageOptions.IsSuppressedFlag();

            this.IsInteractive = MessageOptions.IsInteractive;
        }

        public String GetContent()
        {
            return this._command.GetContent();
        }

        public Int32 GetPostDelay() => this.delay.PostDelay;

        public ReceivedMessageCallback GetCallerCallback()
        {
            return this.Callback;
        }

        public IEnumerable<ReceivedMessageCallback> GetAllCallerCallbacks()
        {
            return this.CallbackList;
        }

        internal IProgramContent GetContentMessage()
        {
            return this._command;
        }

        internal IStatusReader GetSourceMessage()
        {
            return this._validationMessage;
        }

        public Int32 GetPriority()
        {
            return this._priority;
        }
        /// <summary>
        /// Replaces the priority taken from MessageOptions, with no range check.
        /// </summary>
        public void SetPriority(Int32 index)
        {
            this._priority = index;
        }
        internal Boolean IsFlagEnabled()
        {
            return this._flagEnabled;
        }

        #region Internals
        private ReceivedMessageCallback Callback
        {
            get { return this._callback; }
            set { this._callback = value; }
        }

        private IEnumerable<ReceivedMessageCallback> CallbackList
        {
            get { return this._callbackList; }
            set { this._callbackList = value; }
        }

        #endregion

        #region ExternalAPIMethods

        public EMessageType MessageType => EMessageType.SendSetMessage;

        public ELanguage Language { get => _language; private set => this._language = value; }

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



        #endregion

        internal Boolean IsInteractive
        {
            get { return this._interactive; }
            private set { this._interactive = value; }
        }
    }
}
