/*
 * Builds the messages for a power device and either sends them at once or hands them back unsent.
 * Most operations come as a pair. The Set or Query method sends the message through the inherited
 * SendMessage path and returns a bool. The matching Get method builds the same message and returns
 * it, so the caller decides when to send it. Each message combines three things: a command from
 * Commands or from a language-command builder, a MessagePair reader that carries a validation
 * callback, and a SendSetMessage or SendQueryMessage wrapper that holds the caller's options. A
 * NotImplementedException at any point is turned into a failure notice on those options, and the
 * method returns false or null.
 */
using System;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using Strings;

namespace DeviceProgramming
{
    /// <summary>
    /// Builds and sends the power device related messages of the front panel.
    /// </summary>
    internal class DcProgrammingStrategy : ProgrammingBase, IDCProgramming, IProgramming
    {
        /// <summary>
        /// Passes the command factory and both insert callbacks to ProgrammingBase unchanged. This
        /// class keeps no references of its own, so every send goes through state owned by the base
        /// class.
        /// </summary>
        public DcProgrammingStrategy(CommandFactoryBase commandFactory, InsertMessageCallback insertMessage, InsertMultiMessageCallback insertMultiMessage)
            : base(commandFactory, insertMessage, insertMultiMessage)
        {
            // Fixes the command language to GEN for this strategy, so commands built through the
            // base class use that dialect.
            language = ELanguage.GEN;
            // Sets the inherited currentText from the cached string table when the object is
            // built, so it already holds a value before the first message is made.
            currentText = StringTable.GetCachedString17();
        }

        /// <summary>
        /// Returns true without checking anything, so this strategy never refuses a request on
        /// support grounds.
        /// </summary>
        protected override bool IsSupported()
        {
            return true;
        }

        /// <summary>
        /// Builds a set message from free-form content and sends it straight away. A true result
        /// only means that building the message and calling SendMessage finished without a
        /// NotImplementedException. The reply is checked afterwards by ProcessValidatedSetResponse.
        /// </summary>
        public override bool SetCustomMessage(string content, MessageOptions options)
        {
            try
            {
                // The post delay comes before the pre delay in this argument list, and every other
                // builder call here follows the same order. Swapping them would swap the two waits
                // taken from options.
                IProgramContent command = this.GetLanguageCommand(content, this.GetPostDelay(options), this.GetPreDelay(options));
                // The reader ties the reply to ProcessValidatedSetResponse. Set messages and query
                // messages use different callbacks, so the reader and the message wrapper must be
                // changed together.
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ProcessValidatedSetResponse), false);
                ISendMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                // Only NotImplementedException is caught; any other exception reaches the caller.
                // The same options object is passed on, so anyone watching those options learns of
                // the failure before false comes back.
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds exactly the message SetCustomMessage would send, but leaves the sending to the
        /// caller. On failure it still raises the failure notice and then returns null, so callers
        /// must check for null before they queue the result.
        /// </summary>
        public override ISendMessage GetSetCustomMessage(string content, MessageOptions options)
        {
            try
            {
                IProgramContent command = this.GetLanguageCommand(content, this.GetPostDelay(options), this.GetPreDelay(options));
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ProcessValidatedSetResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Queries use GetLegacyLanguageCommand, while the set path uses GetLanguageCommand. The
        /// two builders are not interchangeable inside one pair, so each pair keeps its own
        /// builder.
        /// </summary>
        public override bool QueryCustomMessage(string content, MessageOptions options)
        {
            try
            {
                IProgramContent command = this.GetLegacyLanguageCommand(content, this.GetPostDelay(options), this.GetPreDelay(options));
                // ProcessQueryCustomResponse receives the device's answer to the query, and the
                // SendQueryMessage wrapper marks the message as a query rather than a set.
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ProcessQueryCustomResponse), false);
                ISendMessage message = new SendQueryMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                // On the query path the failure goes through NotifyQueryFailure, not
                // NotifySetFailure, so listeners can tell which kind of request failed.
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the unsent query message, or null after the failure notice. The builder and
        /// callback match QueryCustomMessage, so both routes behave the same.
        /// </summary>
        public override ISendMessage GetQueryCustomMessage(string content, MessageOptions options)
        {
            try
            {
                IProgramContent command = this.GetLegacyLanguageCommand(content, this.GetPostDelay(options), this.GetPreDelay(options));
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ProcessQueryCustomResponse), false);
                return new SendQueryMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// ParameterNR1 is passed to Command032 as a string, exactly as given. This method does no
        /// parsing or range check of its own.
        /// </summary>
        public override bool SetGLOBalRCL(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command032(ParameterNR1);
                // ValidateSetGlobalRecallResponse is used only by this pair. If Command032 is
                // swapped for another command, this callback has to change with it.
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the same Command032 message and reader as SetGLOBalRCL without sending it. It
        /// returns null after NotifySetFailure if building throws NotImplementedException.
        /// </summary>
        public override ISendMessage GetSetGLOBalRCLMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command032(ParameterNR1);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Takes no command argument, so Command033 comes out the same on every call. Only the
        /// options differ from one call to the next.
        /// </summary>
        public override bool SetGLOBalRST(MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command033();
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// The non-sending twin of SetGLOBalRST, returning the built message or null after the
        /// failure notice.
        /// </summary>
        public override ISendMessage GetSetGLOBalRSTMessage(MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command033();
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// ParameterNR1 reaches Command034 as it is. Any range the interface describes for this
        /// value is not enforced in this class.
        /// </summary>
        public override bool SetGLOBalSAV(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command034(ParameterNR1);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command034 message unsent, checked by ValidateSetGlobalSaveResponse, or null
        /// after the failure notice.
        /// </summary>
        public override ISendMessage GetSetGLOBalSAVMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command034(ParameterNR1);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// ParameterNRFPlus stays text all the way to Command035. For example, a value such as
        /// "MAX" or "1.5" reaches the command builder unchanged.
        /// </summary>
        public override bool SetGLOBalCURRent(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command035(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// The non-sending twin of SetGLOBalCURRent, built with the same command and the same reply
        /// callback.
        /// </summary>
        public override ISendMessage GetSetGLOBalCURRentMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command035(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// ParameterBool is a string here, not a bool, so whatever the caller writes is what goes
        /// to Command036.
        /// </summary>
        public override bool SetGLOBalOUTPut(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command036(ParameterBool);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command036 message, checked by ValidateSetGlobalOutputResponse, or null
        /// after NotifySetFailure.
        /// </summary>
        public override ISendMessage GetSetGLOBalOUTPutMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command036(ParameterBool);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as the current setter, but built with Command037 and checked by
        /// ValidateSetGlobalVoltageResponse.
        /// </summary>
        public override bool SetGLOBalVOLTage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command037(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// The non-sending twin of SetGLOBalVOLTage. It returns null only when building throws
        /// NotImplementedException.
        /// </summary>
        public override ISendMessage GetSetGLOBalVOLTageMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command037(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Unlike every other reader in this class, this MessagePair gets true as its last
        /// argument. The Get twin has to keep the same flag, or the two routes would read replies
        /// differently.
        /// </summary>
        public override bool SetSYSTemFRST(string ParameterDSC, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command176(ParameterDSC);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetFirstReply), true);
                SendSetMessage message = new SendSetMessage(command, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Matches SetSYSTemFRST, including the true final argument to MessagePair, but returns the
        /// message instead of sending it.
        /// </summary>
        public override ISendMessage GetSetSYSTemFRSTMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                IProgramContent command = Commands.Command176(ParameterDSC);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetFirstReply), true);
                return new SendSetMessage(command, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Uses the inherited SendSetMessage helper with Command165 and the callback, instead of
        /// building the MessagePair and wrapper inline as the other methods do.
        /// </summary>
        public override bool SetSYSTemERRorENABle(MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command165(), new ValidateReceivedMessageCallback(ValidateSetErrorEnableReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        public override ISendMessage GetSetSYSTemERRorENABleMessage(MessageOptions options)
        {
            try
            {
                // BuildSetMessage is the non-sending partner of the SendSetMessage helper used
                // above, so both routes build Command165 with ValidateSetErrorEnableReply.
                return this.BuildSetMessage(Commands.Command165(), new ValidateReceivedMessageCallback(ValidateSetErrorEnableReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
    }
}
