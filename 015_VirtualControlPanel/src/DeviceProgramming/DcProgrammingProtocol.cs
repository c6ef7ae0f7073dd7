/*
 * Builds the SCPI programming behavior for DC products, and lets several outgoing messages be
 * joined into one chained command. BuildChainedMessage concatenates the trimmed contents. It
 * returns a query message when any part is a query, and a set message otherwise, each wired to
 * OnChainedMessageReceived. SendChainingMessage sends that combined message through
 * SendValidatedMessage, while GetSendChainingMessage only returns it. OnReceivedValidation watches
 * replies to set and query messages for one of two cached prefixes and raises a language-changed
 * notice when either is found.
 */
namespace DeviceProgramming
{
    using System.Collections;
    using System.Collections.Generic;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
    using VirtualControlPanel.DeviceAccess.InternalMessages;
    using VirtualControlPanel.Communications.Interfaces;
    using VirtualControlPanel.Products.Enums;
    using VirtualControlPanel.DeviceAccess.Events;

    internal class DcProgrammingProtocol: ProgrammingBase, IDCProgramming
    {
        private const string CommandSeparator = ";:";
        public DcProgrammingProtocol(CommandFactoryBase targetSerie, InsertMessageCallback insertMessage, InsertMultiMessageCallback insertMultiMessage)
            : base(targetSerie, insertMessage, insertMultiMessage)
        {
            // The language field is fixed to SCPI here, whatever command set the constructor
            // receives.
            this.language = ELanguage.SCPI;
            this.currentText = Strings.StringTable.GetCachedString645();
        }
        protected override bool IsSupported()
        {
            // IsSupported reports false for this protocol, while chaining reports true, so callers
            // may combine messages through the methods below.
            return false;
        }
        public override bool IsProtocolSupportChaining()
        {
            return true;
        }

        private ISendMessage BuildChainedMessage(IEnumerable<ISendMessage> messages, MessageOptions options)
        {
            // When no options are given, a fresh set from CreateMessageOptions is used for the
            // combined message.
            if(null == options)
            {
                options = this.CreateMessageOptions();
            }
            string value = string.Empty;
            bool hasQueryMessage = false;
            foreach(var message in messages)
            {
                // Every part is trimmed and followed by the same cached separator, so the text
                // always ends with one trailing separator. hasQueryMessage becomes true as soon as
                // any part is a SendQueryMessage.
                value = value + message.GetContent().Trim() + Strings.StringTable.GetCachedString667();
                if(message is VirtualControlPanel.DeviceAccess.PublicMessages.SendQueryMessage)
                {
                    hasQueryMessage = true;
                }
            }
            // With an empty collection, or only empty contents, the text stays empty and null is
            // returned. Both public callers then treat this as "nothing to send".
            if(!(string.IsNullOrEmpty(value)))
            {
                if(hasQueryMessage)
                {
                    // The query form drops two characters from the end of the text and the set
                    // form drops three. The query text is wrapped by GetLegacyLanguageCommand and
                    // the set text by GetLanguageCommand.
                    value = value.Substring(0, value.Length - 2);
                    var callBack = new MessagePair(true, this.GetQueryCommand(), this.GetSetCommand(), new ValidateReceivedMessageCallback(OnChainedMessageReceived), false);
                    return new VirtualControlPanel.DeviceAccess.PublicMessages.SendQueryMessage(this.GetLegacyLanguageCommand(value, 0, 0), callBack, options);
                }
                else
                {
                    value = value.Substring(0, value.Length - 3);
                    var callBack = new MessagePair(true, this.GetQueryCommand(), this.GetSetCommand(), new ValidateReceivedMessageCallback(OnChainedMessageReceived), false);
                    return new VirtualControlPanel.DeviceAccess.PublicMessages.SendSetMessage(this.GetLanguageCommand(value, 0, 0), callBack, options);
                }
            }
            return null;
        }

        /// <summary>
        /// Sends a collection of messages as they were a single one.
        /// </summary>
        /// <param name="messages">Messages to send</param>
        /// <param name="options">Configuration parameters for the message</param>
        /// <returns>The final result of the send process which can be success or unsuccess</returns>
        public override bool SendChainingMessage(IEnumerable<ISendMessage> messages, MessageOptions options)
        {
            try
            {
                var message = this.BuildChainedMessage(messages, options);
                if(null != message)
                {
                    this.SendValidatedMessage(message);
                    return true;
                }
            }
            catch(System.NotImplementedException)
            {
                // NotImplementedException from the build or send step triggers NotifyQueryFailure
                // once per input message, each call with the same options. The method then returns
                // false.
                foreach(var message in messages)
                {
                    this.NotifyQueryFailure(options);
                }
            }
            // Returns false when nothing was sent or building the message failed.
            return false;
        }
        /// <summary>
        /// Sends a collection of messages as they were a single one.
        /// </summary>
        /// <param name="messages">Messages to send</param>
        /// <param name="options">Configuration parameters for the message</param>
        /// <returns>A single message composed by the messages collection.</returns>
        public override ISendMessage GetSendChainingMessage(IEnumerable<ISendMessage> messages, MessageOptions options)
        {
            try
            {
                var message = this.BuildChainedMessage(messages, options);
                if(null != message)
                {
                    return message;
                }
            }
            catch(System.NotImplementedException)
            {
                foreach(var message in messages)
                {
                    this.NotifyQueryFailure(options);
                }
            }
            return null;
        }

        /// <summary>
        /// Replies to chained messages arrive here through the MessagePair callback, and only go
        /// through ProcessValidatedResponse. Unlike OnReceivedValidation, they never trigger the
        /// prefix check.
        /// </summary>
        private void OnChainedMessageReceived(IValidateReceivedMessage isIn)
        {
            ProcessValidatedResponse(isIn);
        }

        /// <summary>
        /// Implements standard reception feedback.
        /// </summary>
        /// <param name="isIn">Received message</param>
        protected override void OnReceivedValidation(IValidateReceivedMessage isIn)
        {
            var serialIsIn = isIn as ReceivedValidation;
            if(null != serialIsIn)
            {
                // Only ReceivedValidation inputs are examined. Any other IValidateReceivedMessage
                // is ignored without a notice.
                var message = GetPayload(serialIsIn);
                if(message is SetMessage)
                {
                    string str = serialIsIn.GetReceivedValidationMessage();
                    // For set messages the validation text is normalized before the prefix test.
                    // For queries, the raw answer text is tested unchanged.
                    str = this.NormalizeAnswer(str);

                    if(this.MatchesAnswerPrefix(str))
                    {
                        RaiseLanguageChanged();
                    }
                }
                else if(message is QueryMessage)
                {
                    var str = serialIsIn.GetAnswer();

                    if(this.MatchesAnswerPrefix(str))
                    {
                        RaiseLanguageChanged();
                    }
                }
            }
        }

        private bool MatchesAnswerPrefix(string data)
        {
            // Null or empty text never matches. Otherwise the text must start with either of the
            // two cached strings.
            return(!string.IsNullOrEmpty(data) && (data.StartsWith(Strings.StringTable.GetCachedString668()) || data.StartsWith(Strings.StringTable.GetCachedString669())));
        }

    }
}
