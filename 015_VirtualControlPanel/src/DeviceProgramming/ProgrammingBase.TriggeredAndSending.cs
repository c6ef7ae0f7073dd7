/*
 * Builds device commands for one group of settings and queries, sends them, and routes each answer
 * back to the caller. Most operations come in two forms: one builds the message and hands it to
 * insertMessageCallback at once, and the other only returns the built ISendMessage for later
 * sending. Both forms wrap the command in a MessagePair that holds the shared query and set
 * commands plus a per-operation handler. When an answer arrives, that handler calls
 * ProcessValidatedResponse, which checks the text against currentText and turns the answer into a
 * ReceivedSetMessage or ReceivedQueryMessage for the caller's callback. NotImplementedException is
 * the failure signal throughout: builders throw it, and each public method catches it and sends an
 * empty failure response through options.Callback.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace DeviceProgramming {
    internal abstract partial class ProgrammingBase : IDCProgramming, IProgramming {

        #region IProgramming
        /// <summary>
        /// This query is offered only as a prebuilt message. On failure it returns null after
        /// NotifyQueryFailure has run, so callers must check for null before sending.
        /// </summary>
        public virtual ISendMessage GetQuerySOPMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                // The catch below runs if Command231 throws NotImplementedException, or if
                // BuildQueryMessage throws it because the command it was given is null. Empty
                // message content is not checked here; that check happens only when the message is
                // sent through SendValidatedMessage.
                return this.BuildQueryMessage(this.Commands.Command231(), new ValidateReceivedMessageCallback(HandleSopQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// This handler is stored inside the MessagePair. It runs when the device's answer comes
        /// back, not when the message is built.
        /// </summary>
        private void HandleSopQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// Returning true only means the message was handed to insertMessageCallback. Whether the
        /// device accepted it is reported later, through HandleDiagnosticSet and the caller's
        /// callback. GENCommand is passed to Command232 unchanged, with no checks here.
        /// </summary>
        public virtual bool SetDIAGnosticCOMMunicatePASSthrough(
            string GENCommand,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                // SendSetMessage throws NotImplementedException for a null command, and
                // SendValidatedMessage throws it for empty content. Both cases end in the catch,
                // so the caller gets false and a failure callback instead of an exception.
                this.SendSetMessage(this.Commands.Command232(GENCommand), new ValidateReceivedMessageCallback(HandleDiagnosticSet), options);
                return true;
            }
            catch (NotImplementedException) {
                // Set operations report failure as a ReceivedSetMessage and query operations as a
                // ReceivedQueryMessage. The caller's callback therefore gets the same response
                // type on failure as on success.
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the same message as SetDIAGnosticCOMMunicatePASSthrough but returns it instead of
        /// sending it. The caller is responsible for sending it later. Because content is checked
        /// only at send time, an empty message can still be returned from here.
        /// </summary>
        public virtual ISendMessage GetSetDIAGnosticCOMMunicatePASSthroughMessage(
            string GENCommand,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildSetMessage(this.Commands.Command232(GENCommand), new ValidateReceivedMessageCallback(HandleDiagnosticSet), options);
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return null;
            }
        }

        private void HandleDiagnosticSet(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This set command takes no parameter. Otherwise it follows the same send-and-report
        /// pattern, with true meaning only that the message was queued.
        /// </summary>
        public virtual bool SetSTATusPRESet(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendSetMessage(this.Commands.Command233(), new ValidateReceivedMessageCallback(HandleStatusPresetSet), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// The build form and the send form must use the same command and the same handler.
        /// Changing only one of them would make the prebuilt message and the directly sent one
        /// behave differently.
        /// </summary>
        public virtual ISendMessage GetSetSTATusPRESetMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildSetMessage(this.Commands.Command233(), new ValidateReceivedMessageCallback(HandleStatusPresetSet), options);
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return null;
            }
        }

        private void HandleStatusPresetSet(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This query is sent at once. The answer reaches the caller later, through
        /// HandleVoltageProtectionQuery, which builds a ReceivedQueryMessage in CreateResponse.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionTRIPped(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command234(), new ValidateReceivedMessageCallback(HandleVoltageProtectionQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryVOLTagePROTectionTRIPpedMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command234(), new ValidateReceivedMessageCallback(HandleVoltageProtectionQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Every handler here only forwards to ProcessValidatedResponse. All answer handling for
        /// these operations therefore happens in one place.
        /// </summary>
        private void HandleVoltageProtectionQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This protection query differs from the voltage one only in the command it sends and the
        /// handler it names.
        /// </summary>
        public virtual bool QueryCURRentPROTectionTRIPped(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command235(), new ValidateReceivedMessageCallback(HandleCurrentProtectionQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryCURRentPROTectionTRIPpedMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command235(), new ValidateReceivedMessageCallback(HandleCurrentProtectionQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        private void HandleCurrentProtectionQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This follows the same query pattern, built from Command236.
        /// </summary>
        public virtual bool QueryOUTPutPROTectionFOLDback(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command236(), new ValidateReceivedMessageCallback(HandleOutputFoldbackQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryOUTPutPROTectionFOLDbackMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command236(), new ValidateReceivedMessageCallback(HandleOutputFoldbackQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        private void HandleOutputFoldbackQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// ParameterNRfPlus is passed to Command237 as given. No formatting or range check happens
        /// in this method.
        /// </summary>
        public virtual bool SetVOLTageTRIGgered(
            string ParameterNRfPlus,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendSetMessage(this.Commands.Command237(ParameterNRfPlus), new ValidateReceivedMessageCallback(HandleVoltageTriggerSet), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// This build form uses the same Command237 and the same handler as SetVOLTageTRIGgered, so
        /// both forms handle the answer the same way.
        /// </summary>
        public virtual ISendMessage GetSetVOLTageTRIGgeredMessage(
            string ParameterNRfPlus,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildSetMessage(this.Commands.Command237(ParameterNRfPlus), new ValidateReceivedMessageCallback(HandleVoltageTriggerSet), options);
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Unlike the handlers above, this one is protected virtual. An override that does not call
        /// ProcessValidatedResponse (or the base method) stops HandleReceivedMessage, the text
        /// check and the caller's callback for this operation.
        /// </summary>
        protected virtual void HandleVoltageTriggerSet(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// The current trigger set uses Command241, and its matching build form below must use the
        /// same command.
        /// </summary>
        public virtual bool SetCURRentTRIGgered(
            string ParameterNRfPlus,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendSetMessage(this.Commands.Command241(ParameterNRfPlus), new ValidateReceivedMessageCallback(HandleCurrentTriggerSet), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetSetCURRentTRIGgeredMessage(
            string ParameterNRfPlus,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildSetMessage(this.Commands.Command241(ParameterNRfPlus), new ValidateReceivedMessageCallback(HandleCurrentTriggerSet), options);
            }
            catch (NotImplementedException) {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// This handler can be overridden in the same way as HandleVoltageTriggerSet, and the same
        /// caution applies about keeping the call to ProcessValidatedResponse.
        /// </summary>
        protected virtual void HandleCurrentTriggerSet(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This query reads back the triggered voltage. Its MAX and MIN variants below differ only
        /// in their command and handler.
        /// </summary>
        public virtual bool QueryVOLTageTRIGgered(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command238(), new ValidateReceivedMessageCallback(HandleVoltageTriggerQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryVOLTageTRIGgeredMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command238(), new ValidateReceivedMessageCallback(HandleVoltageTriggerQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void HandleVoltageTriggerQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This is the MAX variant, built from Command239.
        /// </summary>
        public virtual bool QueryVOLTageTRIGgeredMAX(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command239(), new ValidateReceivedMessageCallback(HandleVoltageTriggerMaxQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryVOLTageTRIGgeredMAXMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command239(), new ValidateReceivedMessageCallback(HandleVoltageTriggerMaxQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void HandleVoltageTriggerMaxQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This is the MIN variant, built from Command240.
        /// </summary>
        public virtual bool QueryVOLTageTRIGgeredMIN(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command240(), new ValidateReceivedMessageCallback(HandleVoltageTriggerMinQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryVOLTageTRIGgeredMINMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command240(), new ValidateReceivedMessageCallback(HandleVoltageTriggerMinQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void HandleVoltageTriggerMinQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// These are the current trigger queries, built from Command242 to Command244, and they
        /// mirror the voltage set above.
        /// </summary>
        public virtual bool QueryCURRentTRIGgered(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command242(), new ValidateReceivedMessageCallback(HandleCurrentTriggerQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryCURRentTRIGgeredMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command242(), new ValidateReceivedMessageCallback(HandleCurrentTriggerQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void HandleCurrentTriggerQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This is the MAX variant for current, built from Command243.
        /// </summary>
        public virtual bool QueryCURRentTRIGgeredMAX(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command243(), new ValidateReceivedMessageCallback(HandleCurrentTriggerMaxQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryCURRentTRIGgeredMAXMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command243(), new ValidateReceivedMessageCallback(HandleCurrentTriggerMaxQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void HandleCurrentTriggerMaxQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }


        /// <summary>
        /// This is the MIN variant for current, built from Command244.
        /// </summary>
        public virtual bool QueryCURRentTRIGgeredMIN(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                this.SendQueryMessage(this.Commands.Command244(), new ValidateReceivedMessageCallback(HandleCurrentTriggerMinQuery), options);
                return true;
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        public virtual ISendMessage GetQueryCURRentTRIGgeredMINMessage(
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            try {
                return this.BuildQueryMessage(this.Commands.Command244(), new ValidateReceivedMessageCallback(HandleCurrentTriggerMinQuery), options);
            }
            catch (NotImplementedException) {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void HandleCurrentTriggerMinQuery(IValidateReceivedMessage ValidationMessage) {
            this.ProcessValidatedResponse(ValidationMessage);
        }

    #endregion

    #region Protected methods
        /// <summary>
        /// Every direct send path passes through here. An empty content string throws
        /// NotImplementedException, and the public wrappers turn that into a false result plus a
        /// failure callback.
        /// </summary>
        protected void SendValidatedMessage(ISendMessage TransferMessage) {
            if (string.IsNullOrEmpty(TransferMessage.GetContent())) {
                throw new NotImplementedException();
            }
            this.insertMessageCallback.Invoke(TransferMessage);
        }

        /// <summary>
        /// All messages are checked before anything is handed on. For example, if the second of
        /// three messages is empty, the exception is thrown before insertMultiMessageCallback runs,
        /// so none of the three is sent.
        /// </summary>
        protected void SendValidatedMessages(IEnumerable<ISendMessage> TransferMessages) {
            foreach (ISendMessage TransferMessage in TransferMessages) {
                if (string.IsNullOrEmpty(TransferMessage.GetContent())) {
                    throw new NotImplementedException();
                }
            }
            this.insertMultiMessageCallback.Invoke(TransferMessages);
        }

        /// <summary>
        /// The default implementation throws. A derived class whose support is queried has to
        /// override this method.
        /// </summary>
        protected virtual bool IsSupported() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Acts only when the answer carries its sent message and that message's status reader
        /// reports ready. The normalized, trimmed answer is then compared with currentText. For
        /// example, with currentText "OK", the answer " OK\r\n" trims to "OK" and nothing happens,
        /// while "ERR" leads to RaiseSystError("ERR").
        /// </summary>
        protected virtual void ProcessReceivedText(IValidateReceivedMessage ValidationMessage) {
            if (ValidationMessage != null) {
                IRoutableMessage payload = GetPayload(ValidationMessage);

                if (payload != null) {
                    if (payload.GetStatusReader().IsReady()) {
                        string strValidationMessage = ValidationMessage.GetReceivedValidationMessage();
                        if (strValidationMessage != null) {
                            // NormalizeAnswer is a hook, and by default it returns the text
                            // unchanged. An override must not return null for non-null text,
                            // because Trim on the next line would then throw.
                            strValidationMessage = this.NormalizeAnswer(ValidationMessage.GetReceivedValidationMessage());
                            strValidationMessage = strValidationMessage.Trim();

                            // String != in C# compares ordinally, so a difference only in letter
                            // case still counts as a mismatch.
                            if (strValidationMessage != this.currentText) {
                                this.RaiseSystError(strValidationMessage);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// This empty hook runs after the text check and before the caller's callback, so a derived
        /// class can react to the answer at that point.
        /// </summary>
        protected virtual void OnReceivedValidation(IValidateReceivedMessage ValidationMessage) {
            }

        /// <summary>
        /// Only ReceivedValidation carries the message that was sent. Any other implementation
        /// gives null here, which turns off both the text check and the caller's callback.
        /// </summary>
        protected IRoutableMessage GetPayload(IValidateReceivedMessage ValidationMessage) {
            if (ValidationMessage is ReceivedValidation validation) {
                return validation.GetMessage();
            }
            return null;
        }


        /// <summary>
        /// The caller's callback runs last, after HandleReceivedMessage, the text check and the
        /// OnReceivedValidation hook have all seen the answer. A null answer reaches only
        /// OnTextReceived(null), so the caller's callback is not invoked in that case.
        /// </summary>
        protected virtual void ProcessValidatedResponse(IValidateReceivedMessage ValidationMessage) {
            if (ValidationMessage != null) {
                this.HandleReceivedMessage(ValidationMessage);
                this.ProcessReceivedText(ValidationMessage);
                this.OnReceivedValidation(ValidationMessage);
                this.InvokeCallerCallback(ValidationMessage);
            }
            else {
                this.OnTextReceived(null);
            }
        }


        /// <summary>
        /// This is a shorter path that skips HandleReceivedMessage, the text comparison and
        /// OnReceivedValidation. It only delivers the answer to the caller.
        /// </summary>
        protected virtual void CompleteValidation(IValidateReceivedMessage ValidationMessage) {
            if (ValidationMessage != null) {
                this.InvokeCallerCallback(ValidationMessage);
            }
            else {
                this.OnTextReceived(null);
            }
        }

        /// <summary>
        /// This is an empty hook that derived classes can override. It receives null when no answer
        /// was passed in.
        /// </summary>
        protected virtual void OnTextReceived(string strParam) { }


        /// <summary>
        /// Any exception from Command063 becomes null here instead of propagating, so MessagePair
        /// may receive a null set command. GetQueryCommand treats Command193 the same way. Both are
        /// called again for every message built.
        /// </summary>
        protected virtual IProgramContent GetSetCommand() {
            try {
                return this.Commands.Command063();
            }
            catch { return null; }
        }


        protected virtual IProgramContent GetQueryCommand() {
            try {
                return this.Commands.Command193();
            }
            catch { return null; }
        }


        /// <summary>
        /// Differs from BuildSetMessageUnflagged only in the first MessagePair argument, which is
        /// true here. The last argument is false in every builder in this file. A null command
        /// throws NotImplementedException and nothing is built.
        /// </summary>
        protected virtual ISendMessage BuildSetMessage(
            IProgramContent GeneratedMessage,
            ValidateReceivedMessageCallback mOnAnswerReceivedCallback,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if (GeneratedMessage != null) {
                IStatusReader CallbackInfo = new MessagePair(
                    true,
                    GetQueryCommand(),
                    GetSetCommand(),
                    mOnAnswerReceivedCallback,
                    false);

                return new SendSetMessage(GeneratedMessage, CallbackInfo, options);
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is the same as BuildSetMessage except that the first MessagePair argument is false.
        /// </summary>
        protected virtual ISendMessage BuildSetMessageUnflagged(
            IProgramContent GeneratedMessage,
            ValidateReceivedMessageCallback mOnAnswerReceivedCallback,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if (GeneratedMessage != null) {
                IStatusReader CallbackInfo = new MessagePair(
                    false,
                    GetQueryCommand(),
                    GetSetCommand(),
                    mOnAnswerReceivedCallback,
                    false);

                return new SendSetMessage(GeneratedMessage, CallbackInfo, options);
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// This uses the same MessagePair arguments as BuildSetMessage. Only the wrapper type
        /// differs, SendQueryMessage instead of SendSetMessage.
        /// </summary>
        protected virtual ISendMessage BuildQueryMessage(
            IProgramContent GeneratedMessage,
            ValidateReceivedMessageCallback mOnAnswerReceivedCallback,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if (GeneratedMessage != null) {
                IStatusReader CallbackInfo = new MessagePair(
                    true,
                    GetQueryCommand(),
                    GetSetCommand(),
                    mOnAnswerReceivedCallback,
                    false);

                return new SendQueryMessage(GeneratedMessage, CallbackInfo, options);
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds and sends in one step, with the same MessagePair arguments as BuildSetMessage.
        /// Content is then checked by SendValidatedMessage.
        /// </summary>
        protected virtual void SendSetMessage(
            IProgramContent GeneratedMessage,
            ValidateReceivedMessageCallback mOnAnswerReceivedCallback,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if (GeneratedMessage != null) {
                IStatusReader CallbackInfo = new MessagePair(
                    true,
                    GetQueryCommand(),
                    GetSetCommand(),
                    mOnAnswerReceivedCallback,
                    false);

                var mCurrentSendMessage = new SendSetMessage(GeneratedMessage, CallbackInfo, options);

                SendValidatedMessage(mCurrentSendMessage);
            }
            else {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// This is the sending counterpart of BuildSetMessageUnflagged, with the first MessagePair
        /// argument set to false.
        /// </summary>
        protected virtual void SendSetMessageUnflagged(
            IProgramContent GeneratedMessage,
            ValidateReceivedMessageCallback mOnAnswerReceivedCallback,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if (GeneratedMessage != null) {
                IStatusReader CallbackInfo = new MessagePair(
                    false,
                    GetQueryCommand(),
                    GetSetCommand(),
                    mOnAnswerReceivedCallback,
                    false);

                SendSetMessage mCurrentSendMessage = new SendSetMessage(GeneratedMessage, CallbackInfo, options);

                this.SendValidatedMessage(mCurrentSendMessage);
            }
            else {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Sends a message that was built earlier, for example by one of the Get...Message forms. A
        /// null message throws NotImplementedException instead of reaching SendValidatedMessage.
        /// </summary>
        protected virtual void SendMessage(ISendMessage currentSendMessage) {
            if (currentSendMessage != null) {
                this.SendValidatedMessage(currentSendMessage);
            }
            else {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// This is the query counterpart of SendSetMessage. It wraps the command in a
        /// SendQueryMessage before passing it to SendValidatedMessage.
        /// </summary>
        protected virtual void SendQueryMessage(
            IProgramContent GeneratedMessage,
            ValidateReceivedMessageCallback mOnAnswerReceivedCallback,
            VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if (GeneratedMessage != null) {
                IStatusReader CallbackInfo = new MessagePair(
                    true,
                    GetQueryCommand(),
                    GetSetCommand(),
                    mOnAnswerReceivedCallback,
                    false);

                SendQueryMessage mCurrentSendMessage = new SendQueryMessage(GeneratedMessage, CallbackInfo, options);

                this.SendValidatedMessage(mCurrentSendMessage);
            }
            else {
                throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Null or empty text is never the expected answer. Otherwise the trimmed text must equal
        /// currentText exactly. For example, "OK\r\n" matches when currentText is "OK", but "ok"
        /// does not.
        /// </summary>
        protected virtual bool IsExpectedAnswer(string receivedMessage) {
            return !string.IsNullOrEmpty(receivedMessage) && receivedMessage.Trim() == this.currentText;
        }

        /// <summary>
        /// Returns true for any text that is neither null nor empty. Whitespace counts as content,
        /// so " " gives true.
        /// </summary>
        protected virtual bool HasContent(string receivedData) {
            return !string.IsNullOrEmpty(receivedData) && !string.IsNullOrEmpty(receivedData);
        }

        /// <summary>
        /// This is the single normalization hook, and the default leaves text unchanged.
        /// ProcessReceivedText and CreateResponse both use it, and CreateResponse applies it to the
        /// raw text as well.
        /// </summary>
        protected virtual string NormalizeAnswer(string receivedMessage) {
            return receivedMessage;
        }
        #endregion

        #region Create Response and Callback
        /// <summary>
        /// Returns null when the answer is not a ReceivedValidation, or when its sent message is
        /// neither a SetMessage nor a QueryMessage. For a set, success means IsExpectedAnswer on
        /// the normalized text. For a query, success means HasContent on the raw answer, and the
        /// answer strings are not normalized.
        /// </summary>
        public IReceivedMessage CreateResponse(IValidateReceivedMessage ValidationMessage) {
            IReceivedMessage currentReceivedMessage = null;

            if (ValidationMessage is ReceivedValidation ValidationMessageExt) {
                string receivedMessage = ValidationMessageExt.GetReceivedValidationMessage();
                receivedMessage = this.NormalizeAnswer(receivedMessage);

                string receivedMessageRaw = ValidationMessageExt.GetReceivedValidationOriginalMessage();
                receivedMessageRaw = this.NormalizeAnswer(receivedMessageRaw);
                ISendMessage sentMessage = GetPayload(ValidationMessageExt);

                if (sentMessage is SetMessage) {
                    currentReceivedMessage = new ReceivedSetMessage(receivedMessage, receivedMessageRaw, this.IsExpectedAnswer(receivedMessage), ValidationMessage.GetWriteTime(), ValidationMessage.GetReadTime());
                }
                else if (sentMessage is QueryMessage) {
                    string answer = ValidationMessageExt.GetAnswer();
                    string rawAnswer = ValidationMessageExt.GetOriginalAnswer();
                    currentReceivedMessage = new ReceivedQueryMessage(
                      answer,
                      rawAnswer,
                      receivedMessage,
                      receivedMessageRaw,
                      this.HasContent(rawAnswer),
                        ValidationMessage.GetWriteTime(),
                        ValidationMessage.GetReadTime());
                }
            }

            return currentReceivedMessage;
        }

        /// <summary>
        /// Does nothing if there is no sent message or it has no caller callback. The response
        /// passed on may be null when CreateResponse recognized neither message type.
        /// </summary>
        protected virtual void InvokeCallerCallback(IValidateReceivedMessage ValidationMessage) {
            IReceivedMessage currentReceivedMessage = this.CreateResponse(ValidationMessage);
            IRoutableMessage payload = GetPayload(ValidationMessage);
            payload?.GetCallerCallback()?.Invoke(currentReceivedMessage);

        }

        #endregion

        #region Empty Message, for e.g. on clear Buffer or Timouts
        /// <summary>
        /// The failure response has null texts, is marked not expected, and uses the current time
        /// for both write and read times. Nothing happens when options or its Callback is null.
        /// </summary>
        protected virtual void NotifySetFailure(VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if ((options != null) && (options.Callback != null)) {
                string receivedMessage = null;
                IReceivedMessage currentReceivedMessage = new ReceivedSetMessage(receivedMessage, receivedMessage, false, DateTime.Now, DateTime.Now);
                options.Callback?.Invoke(currentReceivedMessage);
            }
        }

        protected virtual void NotifyQueryFailure(VirtualControlPanel.DeviceAccess.ProtocolStrategy.MessageOptions options) {
            if ((options != null) && (options.Callback != null)) {
                string receivedMessage = null;
                string answer = null;
                // The arguments are, in order, answer, raw answer, message and raw message, all
                // null, followed by a content flag of false, so HasContent-based success is
                // reported as false.
                IReceivedMessage currentReceivedMessage = new ReceivedQueryMessage(answer, receivedMessage, receivedMessage, receivedMessage, false, DateTime.Now, DateTime.Now);
                options.Callback?.Invoke(currentReceivedMessage);
            }
        }
        #endregion
    }
}
