/*
 * Builds set and query messages for a programmable device, sends them, and reports results through
 * four events. Each public operation comes in two forms: one sends the message and returns true,
 * the other only builds it and returns it to the caller. If building throws
 * NotImplementedException, the failure is passed to NotifySetFailure or NotifyQueryFailure and the
 * method returns false or null. Each message carries a MessagePair whose callback runs when the
 * reply arrives. The IProgramming section gets command text from the Commands factory, and each
 * command has its own overridable response handler.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.DeviceAccess.LanguageProtocol;
namespace DeviceProgramming
{
    abstract partial class ProgrammingBase : IDCProgramming, IProgramming
    {
        /// <summary>
        /// Protected reply literals that derived classes can use; NoErrorResponse contains embedded
        /// double quotes, so the text is a number, a comma and a quoted phrase.
        /// </summary>
        protected const string NoErrorResponse = "0,\"No error\"";
        protected const string OkResponse = "OK";
        private readonly InsertMessageCallback insertMessageCallback;
        private readonly InsertMultiMessageCallback insertMultiMessageCallback;
        /// <summary>
        /// Supplies the command text for every IProgramming operation through its CommandNNN
        /// methods; it is set once in the constructor and never replaced.
        /// </summary>
        protected readonly CommandFactoryBase Commands;
        /// <summary>
        /// Read by GetLanguage, which stamps the language on every Command built here, and by
        /// GetAnswerText, which uses it to choose between the raw and the processed answer.
        /// </summary>
        protected ELanguage language;
        protected String currentText;
        /// <summary>
        /// Stores the arguments without checking them; a null commands fails only later, when an
        /// IProgramming method calls into Commands.
        /// </summary>
        public ProgrammingBase(CommandFactoryBase commands, InsertMessageCallback insertMessageCallback, InsertMultiMessageCallback insertMultiMessageCallback)
        {
            this.insertMessageCallback = insertMessageCallback;
            this.insertMultiMessageCallback = insertMultiMessageCallback;
            Commands = commands;
        }
        /// <summary>
        /// Each event has its own private backing delegate and its own lock object, so subscribing
        /// to one event never waits on another event's lock.
        /// </summary>
        private event SystErrorEventHandler systErrorHandlers;
        private readonly object systErrorLock = new object();
        public virtual event SystErrorEventHandler SystErrorEvent
        {
            add { lock (systErrorLock) { systErrorHandlers += value; } }
            remove { lock (systErrorLock) { systErrorHandlers -= value; } }
        }
        /// <summary>
        /// Reads the backing delegate without taking the lock; the null-conditional operator reads
        /// it once, so when there are no subscribers nothing is raised.
        /// </summary>
        protected void RaiseSystError(String msg)
        {
            systErrorHandlers?.Invoke(this, new SystErrorEvent(msg));
        }
        private event SendSetMessageEventHandler sendSetHandlers;
        private readonly object sendSetLock = new object();
        public virtual event SendSetMessageEventHandler SendSetMessageEvent
        {
            add { lock (sendSetLock) { sendSetHandlers += value; } }
            remove { lock (sendSetLock) { sendSetHandlers -= value; } }
        }
        /// <summary>
        /// Raised from HandleReceivedMessage once a routable set message has a reply; the content
        /// is already trimmed.
        /// </summary>
        protected void RaiseSendSetMessage(String content, DateTime writeTime)
        {
            sendSetHandlers?.Invoke(this, new SendSetMessageEvent(content, writeTime));
        }
        private event SendQueryMessageEventHandler sendQueryHandlers;
        private readonly object sendQueryLock = new object();
        public virtual event SendQueryMessageEventHandler SendQueryMessageEvent
        {
            add { lock (sendQueryLock) { sendQueryHandlers += value; } }
            remove { lock (sendQueryLock) { sendQueryHandlers -= value; } }
        }
        /// <summary>
        /// Carries the sent query text, the answer chosen by GetAnswerText, and both the write and
        /// read timestamps of the exchange.
        /// </summary>
        protected void RaiseSendQueryMessage(String content, String answer, DateTime writeTime, DateTime readTime)
        {
            sendQueryHandlers?.Invoke(this, new SendQueryMessageEvent(content, answer, writeTime, readTime));
        }
        private event LanguageChangedEventHandler languageChangedHandlers;
        private readonly object languageLock = new object();
        public virtual event LanguageChangedEventHandler LanguageChangedEvent
        {
            add { lock (languageLock) { languageChangedHandlers += value; } }
            remove { lock (languageLock) { languageChangedHandlers -= value; } }
        }
        protected void RaiseLanguageChanged()
        {
            languageChangedHandlers?.Invoke(this, new LanguageChangedEvent());
        }
        /// <summary>
        /// Supplies default options wherever a path needs an options object and the caller gave
        /// none, and for the failure notices in the manual send methods.
        /// </summary>
        protected MessageOptions CreateMessageOptions()
        {
            return new MessageOptions();
        }
        /// <summary>
        /// Wraps the text and delays in a Command tagged with the language in effect at the moment
        /// the command is built, not when it is sent.
        /// </summary>
        protected IProgramContent CreateCommand(String content, int postDelay, int preDelay)
        {
            return new Command(content, postDelay, preDelay, GetLanguage());
        }
        /// <summary>
        /// Builds a Command from the same arguments as CreateCommand; callers reach it through
        /// GetCommand and GetLanguageCommand.
        /// </summary>
        protected IProgramContent CreateLanguageCommand(String content, int postDelay, int preDelay)
        {
            return new Command(content, postDelay, preDelay, GetLanguage());
        }
        protected IProgramContent GetCommand(String content, int postDelay, int preDelay)
        {
            return CreateLanguageCommand(content, postDelay, preDelay);
        }
        /// <summary>
        /// The two Legacy getters route to CreateCommand and the other two route to
        /// CreateLanguageCommand; this split decides which factory each send path uses.
        /// </summary>
        protected IProgramContent GetLegacyCommand(String content, int postDelay, int preDelay)
        {
            return CreateCommand(content, postDelay, preDelay);
        }
        protected IProgramContent GetLanguageCommand(String content, int postDelay, int preDelay)
        {
            return CreateLanguageCommand(content, postDelay, preDelay);
        }
        protected IProgramContent GetLegacyLanguageCommand(String content, int postDelay, int preDelay)
        {
            return CreateCommand(content, postDelay, preDelay);
        }
        /// <summary>
        /// A null options object or an unset PostDelay both give 0; for example, PostDelay = 50
        /// gives 50, and options == null gives 0.
        /// </summary>
        protected int GetPostDelay(MessageOptions options)
        {
            int post = 0;
            if (options != null)
            {
                if (options.PostDelay.HasValue)
                {
                    post = options.PostDelay.Value;
                }
            }
            return post;
        }
        /// <summary>
        /// Follows the same rule as GetPostDelay: PreDelay = null gives 0, and PreDelay = 20 gives
        /// 20.
        /// </summary>
        protected int GetPreDelay(MessageOptions options)
        {
            int pre = 0;
            if (options != null)
            {
                if (options.PreDelay.HasValue)
                {
                    pre = options.PreDelay.Value;
                }
            }
            return pre;
        }
        /// <summary>
        /// Gets the message that was sent by calling GetPayload on the reply, and raises the report
        /// events only when that message exists and IsRoutable is true.
        /// </summary>
        private void HandleReceivedMessage(IValidateReceivedMessage rmsg)
        {
            var previosMessage = GetPayload(rmsg);
            if (previosMessage != null && previosMessage.IsRoutable())
            {

                // The SetMessage and QueryMessage checks are separate ifs, not else-if, so a
                // payload matching both types raises both events.
                if (previosMessage is SetMessage reportSet)
                {
                    // The null-conditional Trim keeps null content as null instead of throwing.
                    String setContent = reportSet.GetContent()?.Trim();
                    RaiseSendSetMessage(setContent, rmsg.GetWriteTime());
                }
                if (previosMessage is QueryMessage reportQuery)
                {
                    var queryContent = reportQuery.GetContent()?.Trim();
                    var queryAnswer = GetAnswerText(rmsg);
                    RaiseSendQueryMessage(queryContent, queryAnswer, rmsg.GetWriteTime(), rmsg.GetReadTime());
                }
            }
        }
        /// <summary>
        /// Returns the raw original answer for Registers and SDOPDO, and the processed answer for
        /// every other language.
        /// </summary>
        private String GetAnswerText(IValidateReceivedMessage rmsg)
        {
            // Any reply that is not a ReceivedValidation gives a null answer, so the query event
            // then reports a null answer.
            if (rmsg is ReceivedValidation validation)
            {
                if (language == ELanguage.Registers || language == ELanguage.SDOPDO)
                {
                    return validation.GetOriginalAnswer();
                }
                return validation.GetAnswer();
            }
            return null;
        }
        public ELanguage GetLanguage()
        {
            return language;
        }
        #region IProgrammingBoth
        /// <summary>
        /// Chaining is reported as unsupported unless a derived class overrides this.
        /// </summary>
        public virtual bool IsProtocolSupportChaining()
        {
            return false;
        }
        /// <summary>
        /// The caller's options object is changed in place: its suppressed flag is set to true
        /// before it is attached to the SendSetMessage.
        /// </summary>
        protected ISendMessage CreateSetMessage(String payload, MessageOptions options, bool customMessage)
        {
            // The null check must come before SetSuppressedFlag, otherwise a null options would
            // throw at the next line.
            if (options == null)
            {
                options = CreateMessageOptions();
            }
            options.SetSuppressedFlag(true);
            // Uses GetCommand, so terminal set text goes through CreateLanguageCommand; the delays
            // default to 0 when they are not set.
            var cmd = GetCommand(payload, GetPostDelay(options), GetPreDelay(options));
            // The first argument is the customMessage flag, and ProcessSetResponse becomes the
            // reply callback.
            var rs = new MessagePair(customMessage, GetQueryCommand(), GetSetCommand(), ProcessSetResponse, false);
            return new SendSetMessage(cmd, rs, options);
        }
        public virtual bool SetTerminalMessage(String content, MessageOptions options)
        {
            //có option ở đây để thay đổi thời gian trên mỗi message
            try
            {
                // The custom flag comes from IsSupported instead of being fixed, unlike the other
                // set paths in this class.
                var message = CreateSetMessage(content, options, IsSupported());
                SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                // Here options is still the caller's argument and may be null, because
                // CreateSetMessage replaced it only in its own parameter.
                NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Builds the same message as SetTerminalMessage but does not send it, and returns null on
        /// NotImplementedException.
        /// </summary>
        public virtual ISendMessage GetSetTerminalMessage(String content, MessageOptions options)
        {
            try
            {
                return CreateSetMessage(content, options, IsSupported());
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Terminal set replies go straight to CompleteValidation and do not raise the report
        /// events that ProcessValidatedSetResponse raises.
        /// </summary>
        private void ProcessSetResponse(IValidateReceivedMessage receivedMessage)
        {
            CompleteValidation(receivedMessage);
        }
        /// <summary>
        /// Builds the message inline, using GetLegacyCommand, a custom flag of false and
        /// ProcessQueryResponse as the callback.
        /// </summary>
        public virtual bool QueryTerminalMessage(String content, MessageOptions options)
        {
            try
            {
                // Replacing null here changes only the local variable, but it also means the
                // failure notice below gets the created options if the exception happens after
                // this point.
                if (options == null)
                {
                    options = CreateMessageOptions();
                }

                options.SetSuppressedFlag(true);
                var cmd = GetLegacyCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(false, GetQueryCommand(), GetSetCommand(), ProcessQueryResponse, false);
                ISendMessage message = new SendQueryMessage(cmd, rs, options);
                SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                // Only NotImplementedException is caught; any other exception thrown while
                // building or sending reaches the caller.
                NotifyQueryFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Mirrors QueryTerminalMessage without sending, and also sets the suppressed flag on the
        /// options.
        /// </summary>
        public virtual ISendMessage GetQueryTerminalMessage(String content, MessageOptions options)
        {
            try
            {
                if (options == null)
                {
                    options = CreateMessageOptions();
                }

                options.SetSuppressedFlag(true);
                var cmd = GetLegacyCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(false, GetQueryCommand(), GetSetCommand(), ProcessQueryResponse, false);
                return new SendQueryMessage(cmd, rs, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        private void ProcessQueryResponse(IValidateReceivedMessage result)
        {
            CompleteValidation(result);
        }
        /// <summary>
        /// Unlike the terminal paths, options is not defaulted and its suppressed flag is not set;
        /// a null options gives delays of 0 and is passed to SendSetMessage as null.
        /// </summary>
        public virtual bool SetNonValidateMessage(string content, MessageOptions options = null)
        {
            try
            {
                var cmd = GetLanguageCommand(content, GetPostDelay(options), GetPreDelay(options));
                // The custom flag is false here; SetCustomMessage differs only by passing true.
                var rs = new MessagePair(false, GetQueryCommand(), GetSetCommand(), ProcessValidatedSetResponse, false);
                ISendMessage message = new SendSetMessage(cmd, rs, options);
                SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Builds the message that SetNonValidateMessage would send and returns it unsent, or null
        /// on NotImplementedException.
        /// </summary>
        public virtual ISendMessage GetSetNonValidateMessage(string content, MessageOptions options = null)
        {
            try
            {
                var cmd = GetLanguageCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(false, GetQueryCommand(), GetSetCommand(), ProcessValidatedSetResponse, false);
                return new SendSetMessage(cmd, rs, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Like GetSetNonValidateMessage, except that the MessagePair's first argument is true.
        /// </summary>
        public virtual ISendMessage GetSetCustomMessage(string content, MessageOptions options)
        {
            try
            {
                var cmd = GetLanguageCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(true, GetQueryCommand(), GetSetCommand(), ProcessValidatedSetResponse, false);
                return new SendSetMessage(cmd, rs, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Sends the custom set message right away; the reply reaches ProcessValidatedSetResponse.
        /// </summary>
        public virtual bool SetCustomMessage(string content, MessageOptions options)
        {
            try
            {
                var cmd = GetLanguageCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(true, GetQueryCommand(), GetSetCommand(), ProcessValidatedSetResponse, false);
                ISendMessage message = new SendSetMessage(cmd, rs, options);
                SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// A non-null reply first raises the report events and then runs the caller's callback, so
        /// subscribers see the message before the caller does; a null reply only calls
        /// OnTextReceived with null.
        /// </summary>
        protected virtual void ProcessValidatedSetResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                HandleReceivedMessage(receivedMessage);
                InvokeCallerCallback(receivedMessage);
            }
            else
            {
                OnTextReceived(null);
            }
        }
        /// <summary>
        /// Uses GetLegacyLanguageCommand, which builds through CreateCommand, and sets the custom
        /// flag to true.
        /// </summary>
        public virtual bool QueryCustomMessage(string content, MessageOptions options)
        {
            try
            {
                var cmd = GetLegacyLanguageCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(true, GetQueryCommand(), GetSetCommand(), ProcessQueryCustomResponse, false);
                ISendMessage message = new SendQueryMessage(cmd, rs, options);
                SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Builds the same message as QueryCustomMessage but leaves it unsent.
        /// </summary>
        public virtual ISendMessage GetQueryCustomMessage(string content, MessageOptions options)
        {
            try
            {
                var cmd = GetLegacyLanguageCommand(content, GetPostDelay(options), GetPreDelay(options));
                var rs = new MessagePair(true, GetQueryCommand(), GetSetCommand(), ProcessQueryCustomResponse, false);
                return new SendQueryMessage(cmd, rs, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Custom query replies skip the report events and go only to CompleteValidation.
        /// </summary>
        protected virtual void ProcessQueryCustomResponse(IValidateReceivedMessage result)
        {
            CompleteValidation(result);
        }
        /// <summary>
        /// Passes the whole batch to SendValidatedMessages, so success means the batch was handed
        /// over, not that any reply has come back.
        /// </summary>
        public virtual bool SendMultiManualMessages(IEnumerable<ISendMessage> messages)
        {
            try
            {
                SendValidatedMessages(messages);
                return true;
            }
            catch (NotImplementedException)
            {
                // On failure each message gets a fresh options object carrying its own caller
                // callback, so every caller is told; null entries get a null callback, and each
                // notice goes through NotifyQueryFailure even for set messages.
                foreach (var message in messages)
                {
                    MessageOptions options = CreateMessageOptions();
                    options.Callback = message?.GetCallerCallback();
                    NotifyQueryFailure(options);
                }
                return false;
            }
        }
        /// <summary>
        /// Sends a message the caller built in advance, for example one returned by a Get…Message
        /// method.
        /// </summary>
        public virtual bool SendManualMessage(ISendMessage message)
        {
            try
            {
                SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                // The failure notice uses fresh options rather than the message's own options;
                // only the caller callback is copied over.
                MessageOptions options = CreateMessageOptions();
                options.Callback = message?.GetCallerCallback();
                NotifyQueryFailure(options);
                return false;
            }
        }
        #endregion
        #region IProgramming
        /// <summary>
        /// Each command below has a sending method, a building method and an overridable Process…
        /// handler that by default goes to ProcessValidatedResponse.
        /// </summary>
        public virtual bool SetESE(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // The parameter text is passed to Command001 unchanged; any formatting or range
                // checking happens in the factory.
                SendSetMessage(Commands.Command001(ParameterNR1), ProcessSetEseResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetESEMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // BuildSetMessage pairs with SendSetMessage, giving the sending and building
                // variants the same command text and response handler.
                return BuildSetMessage(Commands.Command001(ParameterNR1), ProcessSetEseResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Overriding this changes how replies are handled for both SetESE and GetSetESEMessage.
        /// </summary>
        protected virtual void ProcessSetEseResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetOPC(MessageOptions options)
        {
            try
            {
                // Command002 takes no parameters; its reply is handled by ProcessSetOpcResponse.
                SendSetMessage(Commands.Command002(), ProcessSetOpcResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetOPCMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command002(), ProcessSetOpcResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetOpcResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetPSC(string ParameterBool, MessageOptions options)
        {
            try
            {
                // ParameterBool is passed through as a string, with no conversion in this class.
                SendSetMessage(Commands.Command003(ParameterBool), ProcessSetPscResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetPSCMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command003(ParameterBool), ProcessSetPscResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetPscResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetRCL(string ParameterNR1, MessageOptions options)
        {

            try
            {
                // Uses the same pattern as SetESE, with Command004 and ProcessSetRclResponse.
                SendSetMessage(Commands.Command004(ParameterNR1), ProcessSetRclResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetRCLMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command004(ParameterNR1), ProcessSetRclResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetRclResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetRST(MessageOptions options)
        {
            try
            {
                // Command005 takes no parameters; a NotImplementedException from the factory leads
                // to NotifySetFailure and a return of false.
                SendSetMessage(Commands.Command005(), ProcessSetRstResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetRSTMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command005(), ProcessSetRstResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetRstResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetSAV(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // The SAV parameter goes to Command006 as given.
                SendSetMessage(Commands.Command006(ParameterNR1), ProcessSetSavResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetSAVMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command006(ParameterNR1), ProcessSetSavResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetSavResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetSRE(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // The SRE parameter goes to Command007 as given.
                SendSetMessage(Commands.Command007(ParameterNR1), ProcessSetSreResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetSREMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command007(ParameterNR1), ProcessSetSreResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetSreResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetTRG(MessageOptions options)
        {
            try
            {
                // Command008 takes no parameters; its reply goes to ProcessSetTrgResponse.
                SendSetMessage(Commands.Command008(), ProcessSetTrgResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetTRGMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command008(), ProcessSetTrgResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetTrgResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetWAI(MessageOptions options)
        {
            try
            {
                // Command009 takes no parameters; its reply goes to ProcessSetWaiResponse.
                SendSetMessage(Commands.Command009(), ProcessSetWaiResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetWAIMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command009(), ProcessSetWaiResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetWaiResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetABORT(MessageOptions options)
        {
            try
            {
                // Command010 takes no parameters; its reply goes to ProcessSetAbortResponse.
                SendSetMessage(Commands.Command010(), ProcessSetAbortResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetABORTMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command010(), ProcessSetAbortResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetAbortResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        public virtual bool SetCLS(MessageOptions options)
        {
            try
            {
                // Command011 takes no parameters; its reply goes to ProcessSetClsResponse.
                SendSetMessage(Commands.Command011(), ProcessSetClsResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetSetCLSMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command011(), ProcessSetClsResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        protected virtual void ProcessSetClsResponse(IValidateReceivedMessage rmsg)
        {
            ProcessValidatedResponse(rmsg);
        }
        /// <summary>
        /// The query commands use SendQueryMessage and BuildQueryMessage, and report failures
        /// through NotifyQueryFailure instead of NotifySetFailure.
        /// </summary>
        public virtual bool QueryESE(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command012(), ProcessQueryEseResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }
        public virtual ISendMessage GetQueryESEMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command012(), ProcessQueryEseResponse, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Query replies go through the same ProcessValidatedResponse path as set replies unless a
        /// derived class overrides this.
        /// </summary>
        protected virtual void ProcessQueryEseResponse(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }
        /// <summary>
        /// Unlike the other commands here, the reply goes to ValidateEsrResponse rather than a
        /// Process… handler.
        /// </summary>
        public virtual bool QueryESR(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command013(), ValidateEsrResponse, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }
        #endregion
    }
}
