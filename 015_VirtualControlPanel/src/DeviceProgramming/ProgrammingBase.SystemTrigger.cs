/*
 * Turns SYSTem and TRIGger settings into outgoing set and query messages. The command tokens for
 * each one come from a numbered method on this.Commands: Command157 to Command183 for sets and
 * Command184 to Command192 for queries. Most settings come as a pair: a Set or Query method that
 * sends at once and returns a bool, and a Get...Message method that only builds an ISendMessage
 * for the caller and returns null on failure. Both members of a pair pass the same validator
 * callback, and every validator here forwards the reply to ProcessValidatedResponse, so a derived
 * class changes reply handling by overriding one callback. Only NotImplementedException is caught;
 * it is reported through NotifySetFailure or NotifyQueryFailure with the caller's options, and any
 * other exception reaches the caller.
 */
using VirtualControlPanel.Communications;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.UserMessages;

namespace DeviceProgramming
{
    /// <summary>
    /// Partial class for IDC. SYSTem and TRIGger commands are found here.
    /// Programming partial class for IDC device interface
    /// </summary>
    internal abstract partial class ProgrammingBase : IDCProgramming, IProgramming
    {
        #region SYSTem:REMote

        /// <summary>
        /// Builds the REMote set message without sending it, so the caller holds the returned
        /// ISendMessage and decides when to send it. A null result means no message could be built,
        /// and the failure has already been reported by then.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemREMoteMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                // ParameterDSC goes to Command157 unchanged and is not checked here, so an empty
                // or null string reaches the token builder as it is. BuildSetMessage then binds
                // the tokens, the reply validator and the options into one message.
                return this.BuildSetMessage(this.Commands.Command157(ParameterDSC), ValidateSetRemoteReply, options);
            }
            catch (System.NotImplementedException)
            {
                // A NotImplementedException from either Command157 or BuildSetMessage ends up
                // here. The failure is reported with the same options the message would have
                // carried, and then null is returned, so callers must test for null before using
                // the result.
                this.NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reply callback for the REMote set message. It is protected virtual so a derived class
        /// can check this one reply in its own way; the base version adds nothing and hands the
        /// message to the shared handler.
        /// </summary>
        protected virtual void ValidateSetRemoteReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:ADDRess

        /// <summary>
        /// Sends the ADDRess set command at once. A true result only means that no
        /// NotImplementedException was raised while building or sending. Whether the reply is
        /// acceptable is decided later by ValidateSetAddressReply, not by this return value.
        /// </summary>
        public virtual bool SetSYSTemADDRess(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // Command158 runs before SendSetMessage, so if the command builder throws, nothing
                // is sent and control goes straight to the catch block.
                this.SendSetMessage(this.Commands.Command158(ParameterNR1), ValidateSetAddressReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                // Reports the failure under the caller's options and then returns false. Only
                // NotImplementedException is caught here; any other exception from Command158 or
                // SendSetMessage still reaches the caller.
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Produces the same ADDRess set message as SetSYSTemADDRess, from the same Command158
        /// tokens and the same validator, but returns it unsent so the caller chooses when to send
        /// it.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemADDRessMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command158(ParameterNR1), ValidateSetAddressReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Both the send-now and the build-only ADDRess paths use this callback, so overriding it
        /// changes reply handling for both at once.
        /// </summary>
        protected virtual void ValidateSetAddressReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:BOOL

        /// <summary>
        /// Sends SYSTem:BOOL through Command159. ParameterDSC is passed on untouched, so any
        /// checking of its value happens in the command builder, not in this method.
        /// </summary>
        public virtual bool SetSYSTemBOOL(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command159(ParameterDSC), ValidateSetBoolReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only counterpart of SetSYSTemBOOL. When NotImplementedException is raised it
        /// returns null where the Set method returns false, after the same NotifySetFailure report.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemBOOLMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command159(ParameterDSC), ValidateSetBoolReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback shared by both BOOL paths. The base version adds no checks of its own and
        /// delegates to ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidateSetBoolReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:BAUDrate

        /// <summary>
        /// BAUDrate set, sent at once through Command160. The bool result only shows whether the
        /// command could be built and handed to SendSetMessage; it says nothing about whether the
        /// new rate was accepted.
        /// </summary>
        public virtual bool SetSYSTemBAUDrate(string ParameterDSC, MessageOptions options)
        {
            try
            {
                // SendSetMessage receives the tokens, the validator and the options together, so
                // the reply to this command is routed to ValidateSetBaudRateReply.
                this.SendSetMessage(this.Commands.Command160(ParameterDSC), ValidateSetBaudRateReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the BAUDrate set message unsent. Building it here and then sending the result
        /// gives the same tokens and reply handling as calling SetSYSTemBAUDrate.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemBAUDrateMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command160(ParameterDSC), ValidateSetBaudRateReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Protected virtual so a derived class can handle the BAUDrate reply differently; by
        /// default it goes through the shared handler like every other reply here.
        /// </summary>
        protected virtual void ValidateSetBaudRateReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:INTerface

        /// <summary>
        /// Sends SYSTem:INTerface using Command161. If Command161 throws NotImplementedException,
        /// SendSetMessage is skipped, NotifySetFailure is called once and false is returned.
        /// </summary>
        public virtual bool SetSYSTemINTerface(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command161(ParameterDSC), ValidateSetInterfaceReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only INTerface message that uses the same Command161 tokens and the same validator
        /// as the send-now method; null means the failure was already reported.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemINTerfaceMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command161(ParameterDSC), ValidateSetInterfaceReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Shared INTerface reply callback, which forwards to ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidateSetInterfaceReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANIDLED

        /// <summary>
        /// Takes its value as the string ParameterBool, not as a bool, and passes that string to
        /// Command162 unchanged; turning it into the command's own form is left to the builder.
        /// </summary>
        public virtual bool SetSYSTemLANIDLED(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command162(ParameterBool), ValidateSetLanIdleReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only LANIDLED message; it follows the same failure rule as its Set counterpart,
        /// but returns null instead of false.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemLANIDLEDMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command162(ParameterBool), ValidateSetLanIdleReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback for both LANIDLED paths.
        /// </summary>
        protected virtual void ValidateSetLanIdleReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANIP

        /// <summary>
        /// Sends the LANIP set command from the string ParameterSRD through Command163. The string
        /// is not parsed or checked in this method.
        /// </summary>
        public virtual bool SetSYSTemLANIP(string ParameterSRD, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command163(ParameterSRD), ValidateSetLanIpReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the LANIP set message unsent, built from the same Command163 tokens and
        /// validator as SetSYSTemLANIP.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemLANIPMessage(string ParameterSRD, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command163(ParameterSRD), ValidateSetLanIpReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Both LANIP set paths use this callback; overriding it changes the reply handling for
        /// both.
        /// </summary>
        protected virtual void ValidateSetLanIpReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANRESet

        /// <summary>
        /// Unlike most set methods in this file, this one builds its SendSetMessage by hand instead
        /// of calling the SendSetMessage helper. That lets it give the MessagePair reply reader
        /// explicit arguments; its fifth argument is false here, while SetSYSTemFRST passes true.
        /// </summary>
        public virtual bool SetSYSTemLANRESet(MessageOptions options)
        {
            try
            {
                // Command164 takes no parameter. The tokens are built first, so a
                // NotImplementedException here stops the method before any message object exists.
                IProgramContent tokens = this.Commands.Command164();
                // The MessagePair reads the reply for this message, with ValidateSetLanResetReply
                // as its callback; its two null arguments and its two flags are fixed values.
                IStatusReader receiveValidator = new MessagePair(
                    false,
                    null,
                    null,
                    ValidateSetLanResetReply,
                    false);
                // Wraps the tokens, the reply reader and the options into one message. Nothing is
                // sent until the next line hands it to SendMessage.
                ISendMessage sendMessage = new SendSetMessage(tokens, receiveValidator, options);
                // Uses the general SendMessage path directly because the message is already
                // complete, so no helper has to wrap it again.
                this.SendMessage(sendMessage);
                return true;
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the LANRESet message through BuildSetMessage from the same Command164 tokens and
        /// the same validator, and returns it unsent.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemLANRESetMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command164(), ValidateSetLanResetReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback for LANRESet, used by the hand-built MessagePair in the Set method and by
        /// the message built in the Get method.
        /// </summary>
        protected virtual void ValidateSetLanResetReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:ERRorENABle

        /// <summary>
        /// ERRorENABle is the only command in this file that goes through the Unflagged helpers, in
        /// both its send-now and its build-only form. Command165 takes no parameter.
        /// </summary>
        public virtual bool SetSYSTemERRorENABle(MessageOptions options)
        {
            try
            {
                // SendSetMessageUnflagged takes the same three inputs as SendSetMessage (tokens,
                // validator and options), so only the kind of message it produces differs.
                this.SendSetMessageUnflagged(this.Commands.Command165(), ValidateSetErrorEnableReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Pairs with SetSYSTemERRorENABle by using BuildSetMessageUnflagged, so both paths produce
        /// the same kind of message. If one is switched to the flagged helper and the other is not,
        /// the two paths will differ.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemERRorENABleMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessageUnflagged(this.Commands.Command165(), ValidateSetErrorEnableReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback for ERRorENABle; it delegates to the same shared handler as the flagged
        /// commands.
        /// </summary>
        protected virtual void ValidateSetErrorEnableReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:PARallelACKNowledge

        /// <summary>
        /// Sends PARallelACKNowledge from the parameterless Command166; there is nothing to pass on
        /// except the options.
        /// </summary>
        public virtual bool SetSYSTemPARallelACKNowledge(MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command166(), ValidateSetParallelAckReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only PARallelACKNowledge message; it returns null after NotifySetFailure when the
        /// command is not implemented.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemPARallelACKNowledgeMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command166(), ValidateSetParallelAckReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Shared reply callback for PARallelACKNowledge.
        /// </summary>
        protected virtual void ValidateSetParallelAckReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:PRELoad

        /// <summary>
        /// Sends PRELoad; ParameterBool is a string handed unchanged to Command167.
        /// </summary>
        public virtual bool SetSYSTemPRELoad(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command167(ParameterBool), ValidateSetPreloadReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Returns the PRELoad set message unsent, with the same tokens and validator as
        /// SetSYSTemPRELoad.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemPRELoadMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command167(ParameterBool), ValidateSetPreloadReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// PRELoad reply callback, shared by both paths.
        /// </summary>
        protected virtual void ValidateSetPreloadReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:PSOKDELay

        /// <summary>
        /// Sends PSOKDELay through Command168. ParameterNRfPlus is a string and is passed through
        /// as it is, so no range check happens in this method.
        /// </summary>
        public virtual bool SetSYSTemPSOKDELay(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command168(ParameterNRfPlus), ValidateSetPsokDelayReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only PSOKDELay message. Callers must check for null, because a
        /// NotImplementedException from Command168 or BuildSetMessage is turned into a null result.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemPSOKDELayMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command168(ParameterNRfPlus), ValidateSetPsokDelayReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// PSOKDELay reply callback; the base version adds nothing and forwards the reply.
        /// </summary>
        protected virtual void ValidateSetPsokDelayReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:RIN

        /// <summary>
        /// Sends RIN through Command169, taking a ParameterNRfPlus string like PSOKDELay and
        /// TRIGger:DELay do.
        /// </summary>
        public virtual bool SetSYSTemRIN(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command169(ParameterNRfPlus), ValidateSetRinReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only RIN message from the same Command169 tokens and validator.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemRINMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command169(ParameterNRfPlus), ValidateSetRinReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback for both RIN paths.
        /// </summary>
        protected virtual void ValidateSetRinReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:RINSTATe

        /// <summary>
        /// Sends RINSTATe; the ParameterBool string goes to Command170 without any conversion.
        /// </summary>
        public virtual bool SetSYSTemRINSTATe(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command170(ParameterBool), ValidateSetRinStateReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Returns the RINSTATe message unsent; null after a reported failure.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemRINSTATeMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command170(ParameterBool), ValidateSetRinStateReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// RINSTATe reply callback.
        /// </summary>
        protected virtual void ValidateSetRinStateReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:SENSe

        /// <summary>
        /// Sends SENSe through Command171 with the ParameterDSC string unchanged.
        /// </summary>
        public virtual bool SetSYSTemSENSe(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command171(ParameterDSC), ValidateSetSenseReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only SENSe message that shares its tokens and its validator with SetSYSTemSENSe.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemSENSeMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command171(ParameterDSC), ValidateSetSenseReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// SENSe reply callback, protected virtual like every reply callback here.
        /// </summary>
        protected virtual void ValidateSetSenseReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:SLEW

        /// <summary>
        /// Sends SLEW through Command172. A true result means only that the message was handed to
        /// SendSetMessage.
        /// </summary>
        public virtual bool SetSYSTemSLEW(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command172(ParameterDSC), ValidateSetSlewReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only SLEW message; on NotImplementedException it returns null after
        /// NotifySetFailure.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemSLEWMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command172(ParameterDSC), ValidateSetSlewReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback for both SLEW paths.
        /// </summary>
        protected virtual void ValidateSetSlewReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region TRIGger

        /// <summary>
        /// Sends a bare TRIGger command from the parameterless Command173; only the options vary
        /// between calls.
        /// </summary>
        public virtual bool SetTRIGger(MessageOptions options)
        {
            try
            {
                // Uses the flagged SendSetMessage helper, so it is sent like the other set
                // commands even though it carries no value.
                this.SendSetMessage(this.Commands.Command173(), ValidateSetTriggerReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only TRIGger message, for a caller that wants to decide itself when the command is
        /// sent.
        /// </summary>
        public virtual ISendMessage GetSetTRIGgerMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command173(), ValidateSetTriggerReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// TRIGger reply callback; it delegates to the shared handler.
        /// </summary>
        protected virtual void ValidateSetTriggerReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region TRIGger:DELay

        /// <summary>
        /// Sends TRIGger:DELay through Command174, with ParameterNRfPlus passed on as a string.
        /// </summary>
        public virtual bool SetTRIGgerDELay(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command174(ParameterNRfPlus), ValidateSetTriggerDelayReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the TRIGger:DELay message unsent, from the same Command174 tokens and validator.
        /// </summary>
        public virtual ISendMessage GetSetTRIGgerDELayMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command174(ParameterNRfPlus), ValidateSetTriggerDelayReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback for both TRIGger:DELay paths.
        /// </summary>
        protected virtual void ValidateSetTriggerDelayReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region TRIGger:SOURce

        /// <summary>
        /// Sends TRIGger:SOURce through Command175 with the ParameterDSC string unchanged.
        /// </summary>
        public virtual bool SetTRIGgerSOURce(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command175(ParameterDSC), ValidateSetTriggerSourceReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only TRIGger:SOURce message; null after a reported failure.
        /// </summary>
        public virtual ISendMessage GetSetTRIGgerSOURceMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command175(ParameterDSC), ValidateSetTriggerSourceReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// TRIGger:SOURce reply callback.
        /// </summary>
        protected virtual void ValidateSetTriggerSourceReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:FRST

        /// <summary>
        /// Like SetSYSTemLANRESet, this method builds its message by hand so it can choose the
        /// MessagePair arguments. Here the fifth argument is true, which is the only place in this
        /// file where it is.
        /// </summary>
        public virtual bool SetSYSTemFRST(string ParameterDSC, MessageOptions options)
        {
            try
            {
                // The tokens come first from Command176 with ParameterDSC; if that call throws
                // NotImplementedException, no MessagePair or message is created.
                IProgramContent tokens = this.Commands.Command176(ParameterDSC);
                // Same fixed arguments as the LANRESet reader, except that the final flag is true;
                // ValidateSetFirstReply is the callback.
                IStatusReader receiveValidator = new MessagePair(
                    false,
                    null,
                    null,
                    ValidateSetFirstReply,
                    true);
                // Combines tokens, reader and options; the message exists now but is not sent yet.
                ISendMessage sendMessage = new SendSetMessage(tokens, receiveValidator, options);
                // Hands the finished message to SendMessage; after this point, the reply is dealt
                // with by ValidateSetFirstReply through the reader, not by this method.
                this.SendMessage(sendMessage);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only FRST message. Unlike most Get methods here, it repeats the hand-built
        /// MessagePair of SetSYSTemFRST, so both paths get a reader with the final flag set to
        /// true.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemFRSTMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                // Builds the same Command176 tokens as the send-now path, from the same
                // ParameterDSC.
                IProgramContent tokens = this.Commands.Command176(ParameterDSC);
                // Must be kept in step with the reader in SetSYSTemFRST, or the built message and
                // the sent message would read replies differently.
                IStatusReader receiveValidator = new MessagePair(
                    false,
                    null,
                    null,
                    ValidateSetFirstReply,
                    true);
                ISendMessage sendMessage = new SendSetMessage(tokens, receiveValidator, options);
                // Returns the message unsent; sending it through SendMessage gives the same result
                // as calling SetSYSTemFRST.
                return sendMessage;
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Reply callback used by the readers of both FRST paths.
        /// </summary>
        protected virtual void ValidateSetFirstReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANGuage

        /// <summary>
        /// Sends the LANGuage set command from the parameterless Command177.
        /// </summary>
        public virtual bool SetSYSTemLANGuage(MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command177(), ValidateSetLanguageReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only LANGuage set message; null after NotifySetFailure.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemLANGuageMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command177(), ValidateSetLanguageReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// LANGuage set reply callback; the query for the same setting has its own callback,
        /// ValidateQueryLanguageReply.
        /// </summary>
        protected virtual void ValidateSetLanguageReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:RANGe
        /// <summary>
        /// Sends RANGe through Command178 with the ParameterDSC string unchanged.
        /// </summary>
        public virtual bool SetSYSTemRANGe(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command178(ParameterDSC), ValidateSetRangeReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Returns the RANGe message unsent, from the same tokens and validator.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemRANGeMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command178(ParameterDSC), ValidateSetRangeReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// RANGe reply callback.
        /// </summary>
        protected virtual void ValidateSetRangeReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:PSINk

        /// <summary>
        /// Sends PSINk through Command179; a true result means only that no NotImplementedException
        /// was raised.
        /// </summary>
        public virtual bool SetSYSTemPSINk(string ParameterDSC, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command179(ParameterDSC), ValidateSetPsinkReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only PSINk message.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemPSINkMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command179(ParameterDSC), ValidateSetPsinkReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// PSINk reply callback, shared by both paths.
        /// </summary>
        protected virtual void ValidateSetPsinkReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:WATCHdog

        /// <summary>
        /// Sends WATCHdog with its ParameterBool string passed to Command180 unchanged.
        /// </summary>
        public virtual bool SetSYSTemWATCHdog(string ParameterBool, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command180(ParameterBool), ValidateSetWatchdogReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only WATCHdog message; callers must check for null.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemWATCHdogMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command180(ParameterBool), ValidateSetWatchdogReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// WATCHdog reply callback; it is separate from the TIMe, MIN and MAX callbacks below, so
        /// each can be overridden on its own.
        /// </summary>
        protected virtual void ValidateSetWatchdogReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:WATCHdog:TIMe

        /// <summary>
        /// Sends WATCHdog:TIMe through Command181, with the ParameterNR1 string passed through the
        /// same way SYSTem:ADDRess passes its ParameterNR1 to Command158.
        /// </summary>
        public virtual bool SetSYSTemWATCHdogTIMe(string ParameterNR1, MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command181(ParameterNR1), ValidateSetWatchdogTimeReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only WATCHdog:TIMe message from the same Command181 tokens and validator.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemWATCHdogTIMeMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command181(ParameterNR1), ValidateSetWatchdogTimeReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// WATCHdog:TIMe reply callback.
        /// </summary>
        protected virtual void ValidateSetWatchdogTimeReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:WATCHdog:MIN

        /// <summary>
        /// Sends WATCHdog:MIN from the parameterless Command182.
        /// </summary>
        public virtual bool SetSYSTemWATCHdogMIN(MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command182(), ValidateSetWatchdogMinReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only WATCHdog:MIN message; null after a reported failure.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemWATCHdogMINMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command182(), ValidateSetWatchdogMinReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// WATCHdog:MIN reply callback.
        /// </summary>
        protected virtual void ValidateSetWatchdogMinReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:WATCHdog:MAX

        /// <summary>
        /// Sends WATCHdog:MAX from Command183, the last of the set commands numbered from 157.
        /// </summary>
        public virtual bool SetSYSTemWATCHdogMAX(MessageOptions options)
        {
            try
            {
                this.SendSetMessage(this.Commands.Command183(), ValidateSetWatchdogMaxReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only WATCHdog:MAX message.
        /// </summary>
        public virtual ISendMessage GetSetSYSTemWATCHdogMAXMessage(MessageOptions options)
        {
            try
            {
                return this.BuildSetMessage(this.Commands.Command183(), ValidateSetWatchdogMaxReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// WATCHdog:MAX reply callback.
        /// </summary>
        protected virtual void ValidateSetWatchdogMaxReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }
        #endregion

        #region SYSTem:REMote

        /// <summary>
        /// First of the queries, Command184 to Command192. They take no value and report failure
        /// through NotifyQueryFailure rather than NotifySetFailure. For example, SYSTem:ADDRess is
        /// set through Command158 and queried through Command185.
        /// </summary>
        public virtual bool QuerySYSTemREMote(MessageOptions options)
        {
            try
            {
                // SendQueryMessage takes the same three inputs as the set helper. The queried
                // value reaches ValidateQueryRemoteReply with the reply, not this method, which
                // returns only a bool.
                this.SendQueryMessage(this.Commands.Command184(), ValidateQueryRemoteReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                // Reports the query failure under the caller's options and then returns false;
                // other exception types are not caught.
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only REMote query, returned unsent; null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemREMoteMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command184(), ValidateQueryRemoteReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// The query reply goes through the same ProcessValidatedResponse as set replies, so this
        /// base class does no query-specific reading of the value here.
        /// </summary>
        protected virtual void ValidateQueryRemoteReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:ADDRess

        /// <summary>
        /// Queries ADDRess through Command185; a true result only means that the query was handed
        /// to SendQueryMessage.
        /// </summary>
        public virtual bool QuerySYSTemADDRess(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command185(), ValidateQueryAddressReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only ADDRess query, from the same Command185 tokens and validator.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemADDRessMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command185(), ValidateQueryAddressReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// ADDRess query callback; it is separate from ValidateSetAddressReply, so set and query
        /// replies can be overridden on their own.
        /// </summary>
        protected virtual void ValidateQueryAddressReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:BOOL

        /// <summary>
        /// Queries BOOL through Command186.
        /// </summary>
        public virtual bool QuerySYSTemBOOL(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command186(), ValidateQueryBoolReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only BOOL query; callers must check for null.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemBOOLMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command186(), ValidateQueryBoolReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// BOOL query reply callback.
        /// </summary>
        protected virtual void ValidateQueryBoolReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:BAUDrate

        /// <summary>
        /// Queries BAUDrate through Command187.
        /// </summary>
        public virtual bool QuerySYSTemBAUDrate(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command187(), ValidateQueryBaudRateReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only BAUDrate query.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemBAUDrateMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command187(), ValidateQueryBaudRateReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// BAUDrate query reply callback, kept apart from the set callback.
        /// </summary>
        protected virtual void ValidateQueryBaudRateReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:INTerface

        /// <summary>
        /// Queries INTerface through Command188.
        /// </summary>
        public virtual bool QuerySYSTemINTerface(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command188(), ValidateQueryInterfaceReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only INTerface query; null after a reported failure.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemINTerfaceMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command188(), ValidateQueryInterfaceReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// INTerface query reply callback.
        /// </summary>
        protected virtual void ValidateQueryInterfaceReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANHOST

        /// <summary>
        /// Queries LANHOST through Command189; this setting has a query but no set method in this
        /// class.
        /// </summary>
        public virtual bool QuerySYSTemLANHOST(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command189(), ValidateQueryLanHostReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only LANHOST query.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemLANHOSTMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command189(), ValidateQueryLanHostReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// LANHOST query reply callback.
        /// </summary>
        protected virtual void ValidateQueryLanHostReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANIP

        /// <summary>
        /// Queries LANIP through Command190, the read side of SetSYSTemLANIP and its Command163.
        /// </summary>
        public virtual bool QuerySYSTemLANIP(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command190(), ValidateQueryLanIpReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Build-only LANIP query from the same Command190 tokens and validator.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemLANIPMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command190(), ValidateQueryLanIpReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// LANIP query reply callback.
        /// </summary>
        protected virtual void ValidateQueryLanIpReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANMAC

        /// <summary>
        /// Queries LANMAC through Command191; like LANHOST, it can only be read here.
        /// </summary>
        public virtual bool QuerySYSTemLANMAC(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command191(), ValidateQueryLanMacReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only LANMAC query; callers must test for null.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemLANMACMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command191(), ValidateQueryLanMacReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// LANMAC query reply callback.
        /// </summary>
        protected virtual void ValidateQueryLanMacReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion

        #region SYSTem:LANGuage

        /// <summary>
        /// Queries LANGuage through Command192, the last numbered command in this class.
        /// </summary>
        public virtual bool QuerySYSTemLANGuage(MessageOptions options)
        {
            try
            {
                this.SendQueryMessage(this.Commands.Command192(), ValidateQueryLanguageReply, options);
                return true;
            }
            catch(System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only LANGuage query; null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemLANGuageMessage(MessageOptions options)
        {
            try
            {
                return this.BuildQueryMessage(this.Commands.Command192(), ValidateQueryLanguageReply, options);
            }
            catch (System.NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// LANGuage query reply callback; like every callback here, the base version forwards the
        /// reply to ProcessValidatedResponse.
        /// </summary>
        protected virtual void ValidateQueryLanguageReply(IValidateReceivedMessage message)
        {
            this.ProcessValidatedResponse(message);
        }

        #endregion
    }
}
