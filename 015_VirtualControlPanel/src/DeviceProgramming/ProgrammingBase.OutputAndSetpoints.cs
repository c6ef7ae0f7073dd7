/*
 * Exposes the device's output, protection, voltage, current and power settings as pairs of
 * operations: one sends a set or query command straight away, the other builds the same message
 * and returns it to the caller. Both members of a pair get the command from the same numbered
 * Commands factory method and pass the same reply validator, so a reply is handled the same way
 * whichever path produced the message. The reply validators shown here hand the received message
 * to ProcessValidatedResponse. A NotImplementedException thrown while the command is created,
 * built or sent becomes a failure notice through the options object, and the method returns false
 * or null instead. Any other exception reaches the caller.
 */
using System;

using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

namespace DeviceProgramming
{
    internal abstract partial class ProgrammingBase : IDCProgramming, IProgramming
    {
        #region bool

        #region Set

        /// <summary>
        /// Builds the message without sending it, so the caller decides when and how it goes out.
        /// The parameter string goes to Command047 unchanged; no range or format check happens
        /// here. A null return means a NotImplementedException was raised and NotifySetFailure has
        /// already been told.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutPROTectionFOLDbackDELayMessage(string ParameterNRfPlus,
            MessageOptions options)
        {
            // Command047 is called inside the try, so a NotImplementedException from the factory
            // or from BuildSetMessage is caught.
            try
            {
                // The validator is handed over as a method group, not called here; reply handling
                // happens whenever the message infrastructure invokes it.
                return BuildSetMessage(Commands.Command047(ParameterNRfPlus), ValidateSetOutputProtectionFoldbackDelayReply, options);
            }
            catch (NotImplementedException)
            {
                // The options object is passed on so the failure notice is tied to this request's
                // options, even though no message exists to carry them.
                NotifySetFailure(options);
                // Callers of the Get…Message methods must check for null before queuing or sending
                // the result.
                return null;
            }
        }

        /// <summary>
        /// Reply check for the foldback delay set command. It is virtual, so a derived device class
        /// can add checks before or instead of the shared ProcessValidatedResponse handling.
        /// </summary>
        protected virtual void ValidateSetOutputProtectionFoldbackDelayReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the first relay set command at once. A true result only means SendSetMessage
        /// returned without a NotImplementedException; whether the device accepted the value is
        /// left to ValidateSetOutputRelay1Reply.
        /// </summary>
        public virtual bool SetOUTPutRELay1(string ParameterBool, MessageOptions options)
        {
            try
            {
                // Command048 receives ParameterBool exactly as given, so the caller supplies the
                // text the command expects.
                this.SendSetMessage(Commands.Command048(ParameterBool), ValidateSetOutputRelay1Reply, options);
                // Reached only after the send call returns normally; an exception other than
                // NotImplementedException skips this and propagates.
                return true;
            }
            catch (NotImplementedException)
            {
                // NotifySetFailure runs before false is returned, so listeners on the options side
                // learn of the failure even if the caller ignores the result.
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the same relay 1 command as SetOUTPutRELay1 but returns it unsent. Both use
        /// Command048 and ValidateSetOutputRelay1Reply, so a change to one should be made to the
        /// other.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutRELay1Message(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command048(ParameterBool), ValidateSetOutputRelay1Reply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Shared by the send and build paths for relay 1, so overriding it changes reply handling
        /// for both.
        /// </summary>
        protected virtual void ValidateSetOutputRelay1Reply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Same flow as the relay 1 setter, using Command049. For example, SetOUTPutRELay2("1",
        /// options) passes "1" to Command049, sends it, and returns true; if Command049 throws
        /// NotImplementedException, NotifySetFailure(options) runs and false is returned.
        /// </summary>
        public virtual bool SetOUTPutRELay2(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command049(ParameterBool), ValidateSetOutputRelay2Reply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the unsent relay 2 message, or null after NotifySetFailure when the command is
        /// not implemented.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutRELay2Message(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command049(ParameterBool), ValidateSetOutputRelay2Reply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Used by both relay 2 paths; overriding it affects SetOUTPutRELay2 and
        /// GetSetOUTPutRELay2Message alike.
        /// </summary>
        protected virtual void ValidateSetOutputRelay2Reply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the TTL trigger mode command built from ParameterDSC by Command050. The parameter
        /// is not checked here, so any rejection has to come from Commands or from the reply.
        /// </summary>
        public virtual bool SetOUTPutTTLTrgMODE(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command050(ParameterDSC), ValidateSetOutputTtlTriggerModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the TTL trigger mode setter. It shares Command050 and the validator
        /// with SetOUTPutTTLTrgMODE.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutTTLTrgMODEMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command050(ParameterDSC), ValidateSetOutputTtlTriggerModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for both TTL trigger mode set paths.
        /// </summary>
        protected virtual void ValidateSetOutputTtlTriggerModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the output set command built by Command051. As with the other setters, true
        /// reports that sending did not throw NotImplementedException, not that the reply was
        /// valid.
        /// </summary>
        public virtual bool SetOUTPut(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command051(ParameterBool), ValidateSetOutputReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command051 message unsent, so it can be combined with other messages before
        /// transmission; null signals the not-implemented case.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command051(ParameterBool), ValidateSetOutputReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the output set command, shared by SetOUTPut and GetSetOUTPutMessage.
        /// </summary>
        protected virtual void ValidateSetOutputReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        #endregion Set

        #region Query

        /// <summary>
        /// Query methods take no value. They send the command through SendQueryMessage and report
        /// an unsupported command through NotifyQueryFailure instead of NotifySetFailure.
        /// </summary>
        public virtual bool QueryOUTPutMODE(MessageOptions options)
        {
            try
            {
                // The returned value of the query is not passed back here; it can only reach the
                // caller through ValidateQueryOutputModeReply and the processing behind it.
                this.SendQueryMessage(Commands.Command052(), ValidateQueryOutputModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Query failures use their own notification path, so a listener for set failures
                // will not see this one.
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the output mode query; BuildQueryMessage receives the same Command052
        /// and validator as QueryOUTPutMODE.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutMODEMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command052(), ValidateQueryOutputModeReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the output mode query, shared by both of its paths.
        /// </summary>
        protected virtual void ValidateQueryOutputModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the output enable query from Command053; false means NotImplementedException was
        /// raised and NotifyQueryFailure has run.
        /// </summary>
        public virtual bool QueryOUTPutENA(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command053(), ValidateQueryOutputEnableReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the unsent output enable query, or null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutENAMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command053(), ValidateQueryOutputEnableReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for both output enable query paths.
        /// </summary>
        protected virtual void ValidateQueryOutputEnableReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the enable polarity query built by Command054.
        /// </summary>
        public virtual bool QueryOUTPutENAPOLarity(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command054(), ValidateQueryOutputEnablePolarityReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only polarity query; keep its command and validator matched with
        /// QueryOUTPutENAPOLarity.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutENAPOLarityMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command054(), ValidateQueryOutputEnablePolarityReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the polarity query; overriding it changes how both the sent and the built
        /// query handle replies.
        /// </summary>
        protected virtual void ValidateQueryOutputEnablePolarityReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the query built by Command055 with its own reply validator.
        /// </summary>
        public virtual bool QueryOUTPutILC(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command055(), ValidateQueryOutputIlcReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command055 query unsent, or null when NotImplementedException was caught.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutILCMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command055(), ValidateQueryOutputIlcReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the Command055 query.
        /// </summary>
        protected virtual void ValidateQueryOutputIlcReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the query built by Command056. A true result does not mean a value has arrived
        /// yet.
        /// </summary>
        public virtual bool QueryOUTPutPON(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command056(), ValidateQueryOutputPowerOnReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the Command056 query, sharing its validator with QueryOUTPutPON.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutPONMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command056(), ValidateQueryOutputPowerOnReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the Command056 query, shared by both paths.
        /// </summary>
        protected virtual void ValidateQueryOutputPowerOnReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Reads back the foldback delay. It pairs with GetSetOUTPutPROTectionFOLDbackDELayMessage,
        /// which writes the value with Command047, while this read uses Command057.
        /// </summary>
        public virtual bool QueryOUTPutPROTectionFOLDbackDELay(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command057(), ValidateQueryOutputProtectionFoldbackDelayReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the foldback delay query unsent; null means NotifyQueryFailure has already run.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutPROTectionFOLDbackDELayMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command057(), ValidateQueryOutputProtectionFoldbackDelayReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the foldback delay read.
        /// </summary>
        protected virtual void ValidateQueryOutputProtectionFoldbackDelayReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the query for the maximum foldback delay, built by Command058. It is a separate
        /// command from the current-value read.
        /// </summary>
        public virtual bool QueryOUTPutPROTectionFOLDbackDELayMAX(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command058(), ValidateQueryOutputProtectionFoldbackDelayMaxReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the maximum foldback delay query.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutPROTectionFOLDbackDELayMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command058(), ValidateQueryOutputProtectionFoldbackDelayMaxReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the maximum foldback delay query.
        /// </summary>
        protected virtual void ValidateQueryOutputProtectionFoldbackDelayMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the minimum foldback delay query from Command059. Together with the maximum query
        /// it can be used to read the range of the foldback delay.
        /// </summary>
        public virtual bool QueryOUTPutPROTectionFOLDbackDELayMIN(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command059(), ValidateQueryOutputProtectionFoldbackDelayMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the minimum foldback delay query unsent, or null when it is not implemented.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutPROTectionFOLDbackDELayMINMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command059(), ValidateQueryOutputProtectionFoldbackDelayMinReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the minimum foldback delay query.
        /// </summary>
        protected virtual void ValidateQueryOutputProtectionFoldbackDelayMinReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Reads relay 1 back with Command060, the query counterpart of the Command048 setter.
        /// </summary>
        public virtual bool QueryOUTPutRELay1(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command060(), ValidateQueryOutputRelay1Reply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the relay 1 query.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutRELay1Message(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command060(), ValidateQueryOutputRelay1Reply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the relay 1 query; it is separate from the relay 1 set validator, so set
        /// and query replies can be handled differently.
        /// </summary>
        protected virtual void ValidateQueryOutputRelay1Reply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Reads relay 2 back with Command061, the query counterpart of Command049.
        /// </summary>
        public virtual bool QueryOUTPutRELay2(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command061(), ValidateQueryOutputRelay2Reply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the relay 2 query unsent, or null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutRELay2Message(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command061(), ValidateQueryOutputRelay2Reply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the relay 2 query.
        /// </summary>
        protected virtual void ValidateQueryOutputRelay2Reply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Reads the TTL trigger mode back with Command062.
        /// </summary>
        public virtual bool QueryOUTPutTTLTrgMODE(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command062(), ValidateQueryOutputTtlTriggerModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the TTL trigger mode query.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutTTLTrgMODEMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command062(), ValidateQueryOutputTtlTriggerModeReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the TTL trigger mode query.
        /// </summary>
        protected virtual void ValidateQueryOutputTtlTriggerModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Reads the output state with Command063, the query counterpart of the Command051 setter.
        /// </summary>
        public virtual bool QueryOUTPut(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command063(), ValidateQueryOutputReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the output state query unsent; check for null before using it.
        /// </summary>
        public virtual ISendMessage GetQueryOUTPutMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command063(), ValidateQueryOutputReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the output state query.
        /// </summary>
        protected virtual void ValidateQueryOutputReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        #endregion Query
        #endregion bool

        #region Float

        #region Set

        /// <summary>
        /// Setters in this group take most values as ParameterNRfPlus strings and hand them to
        /// Commands unchanged, so number formatting is up to the caller. This one sends the
        /// low-level voltage protection value with Command064.
        /// </summary>
        public virtual bool SetVOLTagePROTectionLOWLEVel(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                // The try covers both Command064 and SendSetMessage, so a NotImplementedException
                // from either gives the same false result.
                this.SendSetMessage(Commands.Command064(ParameterNRfPlus), ValidateSetVoltageProtectionLowLevelReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the low-level voltage protection setter.
        /// </summary>
        public virtual ISendMessage GetSetVOLTagePROTectionLOWLEVelMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command064(ParameterNRfPlus), ValidateSetVoltageProtectionLowLevelReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the low-level voltage protection setters.
        /// </summary>
        protected virtual void ValidateSetVoltageProtectionLowLevelReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the voltage protection level with Command065. Reading it back uses Command081 in
        /// QueryVOLTagePROTectionLEVel.
        /// </summary>
        public virtual bool SetVOLTagePROTectionLEVel(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command065(ParameterNRfPlus), ValidateSetVoltageProtectionLevelReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command065 message unsent, or null when not implemented.
        /// </summary>
        public virtual ISendMessage GetSetVOLTagePROTectionLEVelMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command065(ParameterNRfPlus), ValidateSetVoltageProtectionLevelReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for both voltage protection level set paths.
        /// </summary>
        protected virtual void ValidateSetVoltageProtectionLevelReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the voltage setpoint. For example, SetVOLTage("12.5", options) passes "12.5" to
        /// Command066, sends the result with ValidateSetVoltageReply attached, and returns true.
        /// </summary>
        public virtual bool SetVOLTage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command066(ParameterNRfPlus), ValidateSetVoltageReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only voltage setpoint; it shares Command066 and ValidateSetVoltageReply with
        /// SetVOLTage.
        /// </summary>
        public virtual ISendMessage GetSetVOLTageMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command066(ParameterNRfPlus), ValidateSetVoltageReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the voltage setpoint.
        /// </summary>
        protected virtual void ValidateSetVoltageReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the current setpoint built by Command067.
        /// </summary>
        public virtual bool SetCURRent(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command067(ParameterNRfPlus), ValidateSetCurrentReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the current setpoint message unsent, or null after NotifySetFailure.
        /// </summary>
        public virtual ISendMessage GetSetCURRentMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command067(ParameterNRfPlus), ValidateSetCurrentReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the current setpoint, shared by both paths.
        /// </summary>
        protected virtual void ValidateSetCurrentReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the power setpoint built by Command068.
        /// </summary>
        public virtual bool SetPOWer(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command068(ParameterNRfPlus), ValidateSetPowerReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only power setpoint message.
        /// </summary>
        public virtual ISendMessage GetSetPOWerMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command068(ParameterNRfPlus), ValidateSetPowerReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the power setpoint.
        /// </summary>
        protected virtual void ValidateSetPowerReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Takes a ParameterBool string, unlike the numeric setters around it, and passes it to
        /// Command069.
        /// </summary>
        public virtual bool SetCURRentEXTernalLIMit(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command069(ParameterBool), ValidateSetCurrentExternalLimitReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the Command069 setter.
        /// </summary>
        public virtual ISendMessage GetSetCURRentEXTernalLIMitMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command069(ParameterBool), ValidateSetCurrentExternalLimitReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the Command069 setter.
        /// </summary>
        protected virtual void ValidateSetCurrentExternalLimitReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the current slew-down value via Command070.
        /// </summary>
        public virtual bool SetCURRentSLEWDOWN(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command070(ParameterNRfPlus), ValidateSetCurrentSlewDownReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the current slew-down message with the same Command070 and validator as
        /// SetCURRentSLEWDOWN; the string is passed through unchanged.
        /// </summary>
        public virtual ISendMessage GetSetCURRentSLEWDOWNMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command070(ParameterBool), ValidateSetCurrentSlewDownReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for current slew-down.
        /// </summary>
        protected virtual void ValidateSetCurrentSlewDownReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the current slew-up value via Command071.
        /// </summary>
        public virtual bool SetCURRentSLEWUP(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command071(ParameterNRfPlus), ValidateSetCurrentSlewUpReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only current slew-up message; it shares Command071 and the validator with
        /// SetCURRentSLEWUP.
        /// </summary>
        public virtual ISendMessage GetSetCURRentSLEWUPMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command071(ParameterBool), ValidateSetCurrentSlewUpReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for current slew-up.
        /// </summary>
        protected virtual void ValidateSetCurrentSlewUpReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the current mode from a ParameterDSC string via Command072.
        /// </summary>
        public virtual bool SetCURRentMODE(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command072(ParameterDSC), ValidateSetCurrentModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only current mode message.
        /// </summary>
        public virtual ISendMessage GetSetCURRentMODEMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command072(ParameterDSC), ValidateSetCurrentModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for current mode.
        /// </summary>
        protected virtual void ValidateSetCurrentModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the voltage slew-down value via Command073.
        /// </summary>
        public virtual bool SetVOLTageSLEWDOWN(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command073(ParameterNRfPlus), ValidateSetVoltageSlewDownReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only voltage slew-down message.
        /// </summary>
        public virtual ISendMessage GetSetVOLTageSLEWDOWNMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command073(ParameterNRfPlus), ValidateSetVoltageSlewDownReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for voltage slew-down.
        /// </summary>
        protected virtual void ValidateSetVoltageSlewDownReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the voltage slew-up value via Command074.
        /// </summary>
        public virtual bool SetVOLTageSLEWUP(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command074(ParameterNRfPlus), ValidateSetVoltageSlewUpReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only voltage slew-up message.
        /// </summary>
        public virtual ISendMessage GetSetVOLTageSLEWUPMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command074(ParameterNRfPlus), ValidateSetVoltageSlewUpReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for voltage slew-up.
        /// </summary>
        protected virtual void ValidateSetVoltageSlewUpReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the voltage mode from a ParameterDSC string via Command075.
        /// </summary>
        public virtual bool SetVOLTageMODE(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command075(ParameterDSC), ValidateSetVoltageModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only voltage mode message.
        /// </summary>
        public virtual ISendMessage GetSetVOLTageMODEMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command075(ParameterDSC), ValidateSetVoltageModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for voltage mode.
        /// </summary>
        protected virtual void ValidateSetVoltageModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the low voltage protection delay via Command076.
        /// </summary>
        public virtual bool SetVOLTagePROTectionLOWDELay(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command076(ParameterNRfPlus), ValidateSetVoltageProtectionLowDelayReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the low voltage protection delay setter.
        /// </summary>
        public virtual ISendMessage GetSetVOLTagePROTectionLOWDELayMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command076(ParameterNRfPlus), ValidateSetVoltageProtectionLowDelayReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the low voltage protection delay.
        /// </summary>
        protected virtual void ValidateSetVoltageProtectionLowDelayReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the power state from a ParameterBool string via Command077.
        /// </summary>
        public virtual bool SetPOWerSTATe(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command077(ParameterBool), ValidateSetPowerStateReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only power state message.
        /// </summary>
        public virtual ISendMessage GetSetPOWerSTATeMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command077(ParameterBool), ValidateSetPowerStateReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the power state.
        /// </summary>
        protected virtual void ValidateSetPowerStateReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the external current mode via Command078.
        /// </summary>
        public virtual bool SetCURRentEXTernalMODE(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command078(ParameterDSC), ValidateSetCurrentExternalModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only external current mode message.
        /// </summary>
        public virtual ISendMessage GetSetCURRentEXTernalMODEMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command078(ParameterDSC), ValidateSetCurrentExternalModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the external current mode.
        /// </summary>
        protected virtual void ValidateSetCurrentExternalModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the external voltage mode via Command079.
        /// </summary>
        public virtual bool SetVOLTageEXTernalMODE(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command079(ParameterDSC), ValidateSetVoltageExternalModeReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only external voltage mode message.
        /// </summary>
        public virtual ISendMessage GetSetVOLTageEXTernalMODEMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command079(ParameterDSC), ValidateSetVoltageExternalModeReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the external voltage mode.
        /// </summary>
        protected virtual void ValidateSetVoltageExternalModeReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends the low voltage protection state from a ParameterBool string via Command080.
        /// </summary>
        public virtual bool SetVOLTagePROTectionLOWSTATe(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(Commands.Command080(ParameterBool), ValidateSetVoltageProtectionLowStateReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the low voltage protection state setter.
        /// </summary>
        public virtual ISendMessage GetSetVOLTagePROTectionLOWSTATeMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command080(ParameterBool), ValidateSetVoltageProtectionLowStateReply, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the low voltage protection state.
        /// </summary>
        protected virtual void ValidateSetVoltageProtectionLowStateReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }
        #endregion Set
        #region Query
        /// <summary>
        /// Reads the voltage protection level back with Command081, the counterpart of the
        /// Command065 setter.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLEVel(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command081(), ValidateQueryVoltageProtectionLevelReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only voltage protection level query; null means NotifyQueryFailure has run.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLEVelMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command081(), ValidateQueryVoltageProtectionLevelReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the voltage protection level query.
        /// </summary>
        protected virtual void ValidateQueryVoltageProtectionLevelReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Queries the maximum voltage protection level with Command082.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLEVelMAX(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command082(), ValidateQueryVoltageProtectionLevelMaxReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the maximum voltage protection level query.
        /// </summary>
        public virtual ISendMessage GetQueryVOLTagePROTectionLEVelMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command082(), ValidateQueryVoltageProtectionLevelMaxReply, options);
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply hook for the maximum voltage protection level query.
        /// </summary>
        protected virtual void ValidateQueryVoltageProtectionLevelMaxReply(IValidateReceivedMessage receivedMessage)
        {
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Queries the minimum voltage protection level with Command083. Its replies go to
        /// ValidateProtectionLevelMinReply, not to a validator named after the voltage query.
        /// </summary>
        public virtual bool QueryVOLTagePROTectionLEVelMIN(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(Commands.Command083(), ValidateProtectionLevelMinReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }
        #endregion Query

        #endregion Float
    }
}
