/*
 * Maps DC output queries and settings onto numbered commands from Commands, and hands each command
 * with a reply validator to ProgrammingBase's shared send or build helpers. Most operations come
 * in pairs. A Query or Set method calls SendQueryMessage or SendSetMessage and returns a bool. A
 * Get…Message method calls BuildQueryMessage or BuildSetMessage with the same command and
 * validator, and returns the ISendMessage. Both paths catch a NotImplementedException from the
 * command factory or the helper, report it through NotifyQueryFailure or NotifySetFailure, and
 * return false or null. Every other exception passes through. Each validator defined here is a
 * protected virtual method that forwards to ProcessValidatedResponse. No fields are read or
 * written here.
 */
using System;
using System.Collections.Generic;

using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace DeviceProgramming
{
    #region DC Output Programming

    #region Get messages

    abstract partial class ProgrammingBase : IDCProgramming
    {
        /// <summary>
        /// Calls BuildQueryMessage rather than SendQueryMessage for Command083 and returns its
        /// ISendMessage. Callers must check for null, which stands for the not-implemented case.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLEVelMINMessage(MessageOptions options)
        {
            try
            {
                // Command083() is evaluated before BuildQueryMessage runs. If the factory itself
                // throws NotImplementedException, no message is built at all.
                return BuildQueryMessage(Commands.Command083(),
                    ValidateProtectionLevelMinReply, options);
            }
            catch (NotImplementedException)
            {
                // Only NotImplementedException is turned into a failure notice plus null. Any
                // other exception type from the factory or builder reaches the caller unchanged.
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Forwards to ProcessValidatedResponse without inspecting the reply. A separate virtual
        /// per command lets a derived class take over just this command's replies. The delegate is
        /// created from a virtual method group, so the override is what the helper receives.
        /// </summary>
        protected virtual void ValidateProtectionLevelMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Returns true once SendQueryMessage returns without a NotImplementedException. The bool
        /// carries no reply data, and this method never reads the device's answer.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWLEVel(MessageOptions options)
        {
            try
            {
                // Uses the same Command084 and validator as
                // GetQueryVOLTagePROTectionLOWLEVelMessage, so a reply is checked the same way
                // whichever path created the request.
                SendQueryMessage(Commands.Command084(), 
                    ValidateProtectionLowLevelReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Example: if Command084() throws NotImplementedException, SendQueryMessage is
                // never reached. NotifyQueryFailure receives the caller's options and the method
                // returns false.
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of QueryVOLTagePROTectionLOWLEVel. Here an unsupported command
        /// yields null instead of false.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWLEVelMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command084(),
                    ValidateProtectionLowLevelReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Both the send and build paths for Command084 name this method. Overriding it changes
        /// reply handling for both at once.
        /// </summary>
        protected virtual void ValidateProtectionLowLevelReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command085 with ValidateProtectionLowLevelMaxReply. Any exception other than
        /// NotImplementedException escapes, so false appears only in the not-implemented case.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWLEVelMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command085(),
                    ValidateProtectionLowLevelMaxReply, options);
                // Reached only when both Command085() and SendQueryMessage completed without
                // throwing.
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command085 request instead of sending it. The validator matches
        /// QueryVOLTagePROTectionLOWLEVelMAX, so a later reply goes through the same handler.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWLEVelMAXMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command085(),
                    ValidateProtectionLowLevelMaxReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Handles Command085 replies. Removing or renaming it breaks both the send and build
        /// methods above, which refer to it by name.
        /// </summary>
        protected virtual void ValidateProtectionLowLevelMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command086. A true result means only that no NotImplementedException occurred, not
        /// that a minimum value came back.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWLEVelMIN(MessageOptions options)
        {
            try
            {
                // The factory call sits inside the try, so a command that this device type does
                // not support is handled the same way as a helper that is not implemented.
                SendQueryMessage(Commands.Command086(),
                    ValidateProtectionLowLevelMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command086 request paired with ValidateProtectionLowLevelMinReply. A null
        /// result means NotifyQueryFailure has already been called with these options.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWLEVelMINMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command086(),
                    ValidateProtectionLowLevelMinReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Called for Command086 replies from either path. The base version adds no checks of its
        /// own beyond ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidateProtectionLowLevelMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command087 with ValidateCurrentReply. The options object is passed unchanged to
        /// SendQueryMessage and, on failure, to NotifyQueryFailure.
        /// </summary>
        public virtual bool QueryCURRent(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command087(),
                    ValidateCurrentReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Failure is reported before returning, so a listener sees the notice even when
                // the caller ignores the false result.
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Message-building form of QueryCURRent. Both share Command087 and ValidateCurrentReply.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command087(),
                    ValidateCurrentReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command087. A derived class that overrides it can parse the current value
        /// before or instead of calling ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidateCurrentReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command088. Like every query here, it takes only options and adds no parameters to
        /// the command.
        /// </summary>
        public virtual bool QueryCURRentMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command088(),
                    ValidateCurrentMaxReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Example: if SendQueryMessage throws NotImplementedException after Command088()
                // succeeded, the catch still runs, NotifyQueryFailure gets options, and the method
                // returns false.
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command088 message, or null after a query-failure notice.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentMAXMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command088(),
                    ValidateCurrentMaxReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Command088 replies land here from both the direct and the prebuilt path.
        /// </summary>
        protected virtual void ValidateCurrentMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command089 with ValidateCurrentMinReply. The bool result reflects only whether a
        /// NotImplementedException was raised.
        /// </summary>
        public virtual bool QueryCURRentMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command089(),
                    ValidateCurrentMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of QueryCURRentMIN. A null return must not be passed on as a
        /// message.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentMINMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command089(),
                    ValidateCurrentMinReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Per-command hook for Command089 replies. The base behaviour is identical to every other
        /// validator in this file.
        /// </summary>
        protected virtual void ValidateCurrentMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command090 with ValidateVoltageReply. Other exceptions are not caught, so callers
        /// must handle them separately from a false result.
        /// </summary>
        public virtual bool QueryVOLTage(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command090(),
                    ValidateVoltageReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the same Command090 request that QueryVOLTage sends and returns it, or null when
        /// the command or builder is not implemented.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command090(),
                    ValidateVoltageReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Handles Command090 replies. Both voltage paths name this method, so they stay consistent
        /// when it is overridden.
        /// </summary>
        protected virtual void ValidateVoltageReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command091. Evaluation order is factory first, then SendQueryMessage, both inside
        /// the same try.
        /// </summary>
        public virtual bool QueryVOLTageMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command091(),
                    ValidateVoltageMaxReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command091 request built with ValidateVoltageMaxReply. NotifyQueryFailure
        /// has already run whenever this returns null.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageMAXMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command091(),
                    ValidateVoltageMaxReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command091, forwarding straight to ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidateVoltageMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command092 with ValidateVoltageMinReply. It returns true on any completion that
        /// did not throw.
        /// </summary>
        public virtual bool QueryVOLTageMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command092(),
                    ValidateVoltageMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building twin of QueryVOLTageMIN, sharing its command and validator.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageMINMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command092(),
                    ValidateVoltageMinReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Command092 replies from either path are processed here.
        /// </summary>
        protected virtual void ValidateVoltageMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command093. The reply, if any, is not available from the return value; it reaches
        /// ValidatePowerReply through the helper.
        /// </summary>
        public virtual bool QueryPOWer(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command093(),
                    ValidatePowerReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command093 message with ValidatePowerReply attached, or null after a
        /// failure notice.
        /// </summary>
        public virtual ISendMessage GetQueryPOWerMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command093(),
                    ValidatePowerReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Hook for Command093 replies. An override here affects QueryPOWer and
        /// GetQueryPOWerMessage alike.
        /// </summary>
        protected virtual void ValidatePowerReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command094 with ValidatePowerMaxReply. False means only that
        /// NotImplementedException was caught.
        /// </summary>
        public virtual bool QueryPOWerMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command094(),
                    ValidatePowerMaxReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds rather than sends Command094. The validator is the same one QueryPOWerMAX uses.
        /// </summary>
        public virtual ISendMessage GetQueryPOWerMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command094(),
                    ValidatePowerMaxReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Processes Command094 replies through ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidatePowerMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command095. Example: an unsupported Command095() leads to
        /// NotifyQueryFailure(options) and a false result, and nothing is sent.
        /// </summary>
        public virtual bool QueryPOWerMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command095(),
                    ValidatePowerMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command095 request, or null once the query-failure notice has been
        /// raised.
        /// </summary>
        public virtual ISendMessage GetQueryPOWerMINMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command095(),
                    ValidatePowerMinReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command095, shared by both power-minimum paths.
        /// </summary>
        protected virtual void ValidatePowerMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command096 with ValidateCurrentExternalLimitReply, using the same try and notify
        /// pattern as the other queries.
        /// </summary>
        public virtual bool QueryCURRentEXTernalLIMit(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command096(),
                    ValidateCurrentExternalLimitReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of QueryCURRentEXTernalLIMit. Returning null, not throwing, is how
        /// it reports the unsupported case.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentEXTernalLIMitMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command096(),
                    ValidateCurrentExternalLimitReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Command096 replies are handled here. A derived class can override this single method to
        /// treat this reply differently.
        /// </summary>
        protected virtual void ValidateCurrentExternalLimitReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command097. The true result is set before, and independently of, any reply that
        /// ValidateCurrentSlewDownReply may later receive.
        /// </summary>
        public virtual bool QueryCURRentSLEWDOWN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command097(),
                    ValidateCurrentSlewDownReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command097 message built with ValidateCurrentSlewDownReply, or null.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentSLEWDOWNMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command097(),
                    ValidateCurrentSlewDownReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Hook for Command097 replies, forwarding to the shared processor.
        /// </summary>
        protected virtual void ValidateCurrentSlewDownReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command098 with ValidateCurrentSlewUpReply. Only NotImplementedException is
        /// converted to false.
        /// </summary>
        public virtual bool QueryCURRentSLEWUP(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command098(),
                    ValidateCurrentSlewUpReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building twin of QueryCURRentSLEWUP. Keep the command and validator in step with it when
        /// changing either.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentSLEWUPMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command098(),
                    ValidateCurrentSlewUpReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Processes Command098 replies from either path.
        /// </summary>
        protected virtual void ValidateCurrentSlewUpReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command099. Options go unchanged to SendQueryMessage or, on failure, to
        /// NotifyQueryFailure.
        /// </summary>
        public virtual bool QueryCURRentMODE(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command099(),
                    ValidateCurrentModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command099 request paired with ValidateCurrentModeReply, or null.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentMODEMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command099(),
                    ValidateCurrentModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command099. Its base behaviour matches all the others.
        /// </summary>
        protected virtual void ValidateCurrentModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command100 with ValidateVoltageSlewDownReply. The return says nothing about the
        /// reply's content.
        /// </summary>
        public virtual bool QueryVOLTageSLEWDOWN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command100(),
                    ValidateVoltageSlewDownReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of QueryVOLTageSLEWDOWN. A null result follows a NotifyQueryFailure
        /// call.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageSLEWDOWNMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command100(),
                    ValidateVoltageSlewDownReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Command100 replies reach ProcessValidatedResponse through this overridable step.
        /// </summary>
        protected virtual void ValidateVoltageSlewDownReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command101. The options parameter is wrapped onto its own line, but the method
        /// follows the same flow as the rest.
        /// </summary>
        public virtual bool QueryVOLTageSLEWUP(
            MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command101(),
                    ValidateVoltageSlewUpReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command101 message with ValidateVoltageSlewUpReply, or null when not
        /// implemented.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageSLEWUPMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command101(),
                    ValidateVoltageSlewUpReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Hook for Command101 replies, shared by both voltage slew-up paths.
        /// </summary>
        protected virtual void ValidateVoltageSlewUpReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command102 with ValidateVoltageModeReply. Any exception other than
        /// NotImplementedException propagates.
        /// </summary>
        public virtual bool QueryVOLTageMODE(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command102(),
                    ValidateVoltageModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command102 request that QueryVOLTageMODE would send.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageMODEMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command102(),
                    ValidateVoltageModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Processes Command102 replies. An override applies to both paths.
        /// </summary>
        protected virtual void ValidateVoltageModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command103. Example: a working factory and helper give true; a
        /// NotImplementedException from either gives NotifyQueryFailure(options) and false.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWDELay(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command103(),
                    ValidateProtectionLowDelayReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command103 message, or null after the query-failure notice.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWDELayMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command103(),
                    ValidateProtectionLowDelayReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command103, forwarding unchanged.
        /// </summary>
        protected virtual void ValidateProtectionLowDelayReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command104 with ValidateProtectionLowDelayMaxReply, in the same pattern as the
        /// other limit queries.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWDELayMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command104(),
                    ValidateProtectionLowDelayMaxReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building twin of QueryVOLTagePROTectionLOWDELayMAX, sharing Command104 and its
        /// validator.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWDELayMAXMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command104(),
                    ValidateProtectionLowDelayMaxReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Command104 replies from either path are handled here.
        /// </summary>
        protected virtual void ValidateProtectionLowDelayMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command105. A false result means nothing was sent, because the exception aborts
        /// the call.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWDELayMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command105(),
                    ValidateProtectionLowDelayMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command105 request with ValidateProtectionLowDelayMinReply, or null.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWDELayMINMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command105(),
                    ValidateProtectionLowDelayMinReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Hook for Command105 replies.
        /// </summary>
        protected virtual void ValidateProtectionLowDelayMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command106 with ValidatePowerStateReply. The bool reports only whether the send
        /// call completed.
        /// </summary>
        public virtual bool QueryPOWerSTATe(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command106(),
                    ValidatePowerStateReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command106 request. Null means the command or builder was not implemented.
        /// </summary>
        public virtual ISendMessage GetQueryPOWerSTATeMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command106(),
                    ValidatePowerStateReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Processes Command106 replies. Overriding it changes both power-state paths.
        /// </summary>
        protected virtual void ValidatePowerStateReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command107 with ValidateCurrentExternalModeReply, catching only
        /// NotImplementedException.
        /// </summary>
        public virtual bool QueryCURRentEXTernalMODE(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command107(),
                    ValidateCurrentExternalModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of QueryCURRentEXTernalMODE, sharing its command and validator.
        /// </summary>
        public virtual ISendMessage GetQueryCURRentEXTernalMODEMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command107(),
                    ValidateCurrentExternalModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command107.
        /// </summary>
        protected virtual void ValidateCurrentExternalModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command108. On NotImplementedException the caller's options go to
        /// NotifyQueryFailure and false is returned.
        /// </summary>
        public virtual bool QueryVOLTageEXTernalMODE(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command108(),
                    ValidateVoltageExternalModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command108 message built with ValidateVoltageExternalModeReply, or null.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTageEXTernalMODEMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command108(),
                    ValidateVoltageExternalModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Command108 replies are handled here from either path.
        /// </summary>
        protected virtual void ValidateVoltageExternalModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command109 with ValidateProtectionLowStateReply. This is the last query pair in
        /// the get region.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLOWSTATe(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command109(),
                    ValidateProtectionLowStateReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command109 request, or null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLOWSTATeMessage(
            MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command109(),
                    ValidateProtectionLowStateReply, options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Hook for Command109 replies, forwarding to ProcessValidatedResponse like every validator
        /// shown.
        /// </summary>
        protected virtual void ValidateProtectionLowStateReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }
    }
    #endregion

    #region Set Messages

    abstract partial class ProgrammingBase : IDCProgramming
    {
        /// <summary>
        /// Passes ParameterNR1 unchanged into Command110 and sends the result with SendSetMessage.
        /// This method does no parsing, trimming or range check on the text.
        /// </summary>
        public virtual bool SetWAVECOUNter(string ParameterNR1, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command110(ParameterNR1),
                    ValidateWaveCountSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Setters report through NotifySetFailure rather than the query notifier. Either
                // way the caller's options are passed along and false is returned.
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the same Command110 set request, with the same validator, as SetWAVECOUNter. It
        /// returns null after NotifySetFailure when not implemented.
        /// </summary>
        public virtual ISendMessage GetSetWAVECOUNterMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command110(ParameterNR1),
                    ValidateWaveCountSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Handles replies to Command110 sets. Like the query validators, it forwards without
        /// looking at the reply.
        /// </summary>
        protected virtual void ValidateWaveCountSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command111 built from ParameterNR1. A true result means only that SendSetMessage
        /// returned without NotImplementedException, not that the device accepted the value.
        /// </summary>
        public virtual bool SetLISTCOUNter(string ParameterNR1, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command111(ParameterNR1),
                    ValidateListCountSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building twin of SetLISTCOUNter. Both feed the same string into Command111.
        /// </summary>
        public virtual ISendMessage GetSetLISTCOUNterMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command111(ParameterNR1),
                    ValidateListCountSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command111 sets.
        /// </summary>
        protected virtual void ValidateListCountSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command112 with the given string. Example: if Command112 throws
        /// NotImplementedException for this device, SendSetMessage is skipped, NotifySetFailure
        /// gets options and the method returns false.
        /// </summary>
        public virtual bool SetCOUNter(string ParameterNR1, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command112(ParameterNR1),
                    ValidateCountSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command112 set message, or null.
        /// </summary>
        public virtual ISendMessage GetSetCOUNterMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command112(ParameterNR1),
                    ValidateCountSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Processes Command112 set replies. An override here covers both the send and the build
        /// path.
        /// </summary>
        protected virtual void ValidateCountSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Hands the whole ParameterNRfPlusList sequence to Command113. Null or empty sequences are
        /// not checked here and reach the factory unchanged.
        /// </summary>
        public virtual bool SetLISTCURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command113(ParameterNRfPlusList),
                    ValidateListCurrentSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command113 list request with ValidateListCurrentSetReply. Null signals the
        /// not-implemented case.
        /// </summary>
        public virtual ISendMessage GetSetLISTCURRentMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command113(ParameterNRfPlusList),
                    ValidateListCurrentSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command113 list sets.
        /// </summary>
        protected virtual void ValidateListCurrentSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command115 built from the sequence, paired with ValidateListDwellSetReply. Only
        /// NotImplementedException is caught.
        /// </summary>
        public virtual bool SetLISTDWELL(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command115(ParameterNRfPlusList),
                    ValidateListDwellSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of SetLISTDWELL, passing the same sequence to Command115.
        /// </summary>
        public virtual ISendMessage GetSetLISTDWELLMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command115(ParameterNRfPlusList),
                    ValidateListDwellSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Handles Command115 replies from either path.
        /// </summary>
        protected virtual void ValidateListDwellSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command117 from ParameterNRfPlusList. The sequence is not inspected before the
        /// factory receives it.
        /// </summary>
        public virtual bool SetLISTVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command117(ParameterNRfPlusList),
                    ValidateListVoltageSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command117 request, or null after NotifySetFailure.
        /// </summary>
        public virtual ISendMessage GetSetLISTVOLTageMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command117(ParameterNRfPlusList),
                    ValidateListVoltageSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command117 list sets.
        /// </summary>
        protected virtual void ValidateListVoltageSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command119 built from ParameterNR1 with ValidateLoadSetReply. True reflects only
        /// the absence of NotImplementedException.
        /// </summary>
        public virtual bool SetLOAD(string ParameterNR1, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command119(ParameterNR1),
                    ValidateLoadSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building twin of SetLOAD, sharing Command119 and its validator.
        /// </summary>
        public virtual ISendMessage GetSetLOADMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command119(ParameterNR1),
                    ValidateLoadSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Processes Command119 set replies.
        /// </summary>
        protected virtual void ValidateLoadSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command120 from the given string, following the same try and NotifySetFailure
        /// pattern as the other setters.
        /// </summary>
        public virtual bool SetLISTLOAD(string ParameterNR1, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command120(ParameterNR1),
                    ValidateListLoadSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the built Command120 message, or null.
        /// </summary>
        public virtual ISendMessage GetSetLISTLOADMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command120(ParameterNR1),
                    ValidateListLoadSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command120 sets.
        /// </summary>
        protected virtual void ValidateListLoadSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command121 with ValidateWaveLoadSetReply. Other exceptions propagate to the
        /// caller.
        /// </summary>
        public virtual bool SetWAVELOAD(string ParameterNR1, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command121(ParameterNR1),
                    ValidateWaveLoadSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Building counterpart of SetWAVELOAD, using Command121.
        /// </summary>
        public virtual ISendMessage GetSetWAVELOADMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command121(ParameterNR1),
                    ValidateWaveLoadSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Handles Command121 replies from either path.
        /// </summary>
        protected virtual void ValidateWaveLoadSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Feeds ParameterDSC straight into Command122. GetSetSTEPMessage hands its own string
        /// argument to the same factory, so both produce the same kind of request.
        /// </summary>
        public virtual bool SetSTEP(string ParameterDSC, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command122(ParameterDSC),
                    ValidateStepSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command122 message built with ValidateStepSetReply, or null after
        /// NotifySetFailure.
        /// </summary>
        public virtual ISendMessage GetSetSTEPMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command122(ParameterNR1),
                    ValidateStepSetReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for Command122 sets, forwarding unchanged.
        /// </summary>
        protected virtual void ValidateStepSetReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends Command123 built from ParameterDSC, with ValidateWaveStepSetReply as its reply
        /// handler.
        /// </summary>
        public virtual bool SetWAVESTEP(string ParameterDSC, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command123(ParameterDSC),
                    ValidateWaveStepSetReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Same failure path as every setter: NotifySetFailure with the caller's options,
                // then false, and nothing is sent.
                NotifySetFailure(options);
                return false;
            }
        }
    }
    #endregion

    #endregion DC Output Programming
}
