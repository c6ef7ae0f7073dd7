using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.PublicMessages;



namespace DeviceProgramming
{
    internal abstract partial class ProgrammingBase : IDCProgramming, IProgramming
    {

        /// <summary>
        /// WAVE programming mode for the current limit is specified.
        //<para>After this command, setting of WAVE mode output current of a maximum of 12 points is possible.</para>
        //</summary>
        /// <param name="ParameterNR1">WAVE step current data <para><c>max 8 char</c></para> </param>
        /// <returns></returns>
        public virtual ISendMessage GetSetWAVESTEPMessage(string ParameterNR1, MessageOptions options)
        {

            // The catch filters only NotImplementedException, so any other exception from building
            // the command or the message reaches the caller unchanged.
            try
            {
                // The reply is not checked here. The returned message carries
                // ValidateWaveStepSetReply, and that callback runs when the reply comes back after
                // the message is sent.
                return this.BuildSetMessage(Commands.Command123(ParameterNR1), ValidateWaveStepSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is reported through the options before returning, so a caller that
                // only watches the notification still learns that this command could not be built.
                this.NotifySetFailure(options);
                // A null result means the command could not be built for this device. Callers must
                // check for null before queuing or sending the message.
                return null;
            }//end of catch
        }

        /// <summary>
        /// Every reply validator in this class only forwards to ProcessValidatedResponse. It stays
        /// a separate virtual method so a derived device class can override how this one reply is
        /// checked without changing the others.
        /// </summary>
        protected virtual void ValidateWaveStepSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Sends the LIST step setting right away. The Get...Message variant below builds the same
        /// command without sending it.
        /// </summary>
        public virtual bool SetLISTSTEP(string ParameterDSC, MessageOptions options)
        {
            try
            {
                // SendSetMessage returns nothing here. Any outcome of the reply reaches the caller
                // through ValidateListStepSetReply, not through this method's return value.
                this.SendSetMessage(Commands.Command124(ParameterDSC), ValidateListStepSetReply, options);
                // A true result only means no NotImplementedException was thrown while building
                // and sending. It does not mean the device accepted the setting.
                return true;
            }

            catch (NotImplementedException)
            {
                // The failure notification goes out before false is returned, so both ways of
                // learning about the failure agree.
                this.NotifySetFailure(options);
                // False is returned only for NotImplementedException. Any other exception
                // propagates to the caller.
                return false;
            }//end of catch
        }
        /// <summary>
        /// This builds the same Command124 as SetLISTSTEP and attaches the same validator, so a
        /// queued message and a direct send handle the reply the same way.
        /// </summary>
        public virtual ISendMessage GetSetLISTSTEPMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command124(ParameterNR1), ValidateListStepSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified just as in the direct-send path, and the caller receives
                // null instead of a message.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by SetLISTSTEP and GetSetLISTSTEPMessage. Overriding it changes how the reply is
        /// checked for both.
        /// </summary>
        protected virtual void ValidateListStepSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// WAVE programming mode for the voltage limit is cleared.
        //<para>After this command, you cannot set WAVE mode output current.</para>
        //</summary>
        /// <param name="ParameterNR1">WAVE step voltage data <para><c>max 8 char</c></para> </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetSTORe(string ParameterNR1, MessageOptions options)
        {
            // Only NotImplementedException is caught. Argument or transport errors from the
            // builder or sender are left for the caller to handle.
            try
            {
                // The parameter string goes to the Commands builder as given. No length or format
                // check is made in this class.
                this.SendSetMessage(Commands.Command125(ParameterNR1), ValidateStoreSetReply, options);
                // True here only confirms the call returned without NotImplementedException. The
                // device reply is judged later by ValidateStoreSetReply.
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// This is the build-only counterpart of SetSTORe. It uses the same command and validator,
        /// and returns null where SetSTORe would return false.
        /// </summary>
        public virtual ISendMessage GetSetSTOReMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command125(ParameterNR1), ValidateStoreSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is reported through the options so callers that batch messages still
                // see it, even though they receive null.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Used by both the send and build paths for Command125, so both paths share one reply
        /// check.
        /// </summary>
        protected virtual void ValidateStoreSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// WAVE programming mode for the voltage limit is specified.
        //<para>After this command, setting of WAVE mode output voltage of a maximum of 12 points is possible.</para>
        //</summary>
        /// <param name="ParameterNR1">WAVE step voltage data <para><c>max 8 char</c></para> </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetWAVESTORe(string ParameterNR1, MessageOptions options)
        {
            // The same try/catch shape as the other setters. Only an unsupported command is turned
            // into a false result.
            try
            {
                // The value passes through unchanged. Whatever limit the XML comment gives for its
                // length is not enforced here.
                this.SendSetMessage(Commands.Command126(ParameterNR1), ValidateWaveStoreSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False means only that the command is not implemented for this device. Any other
                // error propagates as an exception.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of SetWAVESTORe. It pairs Command126 with the same validator.
        /// </summary>
        public virtual ISendMessage GetSetWAVESTOReMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command126(ParameterNR1), ValidateWaveStoreSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified before null is returned, so the caller can detect it
                // either way.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// This validator is shared by the send and build paths for Command126.
        /// </summary>
        protected virtual void ValidateWaveStoreSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// LIST programming mode for the voltage limit is specified.
        //<para>After this command, setting of WAVE mode output voltage of a maximum of 12 points is possible.</para>
        //</summary>
        /// <param name="ParameterNR1">WAVE step voltage data <para><c>max 8 char</c></para> </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetLISTSTORe(string ParameterNR1, MessageOptions options)
        {
            // Only NotImplementedException is caught. All other exceptions reach the caller.
            try
            {
                // The parameter is forwarded to Command127 exactly as received.
                this.SendSetMessage(Commands.Command127(ParameterNR1), ValidateListStoreSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False signals an unsupported command only. It says nothing about how the device
                // replied.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetLISTSTORe, with the same command and validator.
        /// </summary>
        public virtual ISendMessage GetSetLISTSTOReMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command127(ParameterNR1), ValidateListStoreSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null stands in for the message that could not
                // be built.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command127 paths, so overriding it changes the reply check for both.
        /// </summary>
        protected virtual void ValidateListStoreSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// WAVE mode output current value is collectively specified.
        //<para>After this command, WAVE mode output current values of the number sent is specified starting from the starting point.</para>
        //</summary>
        /// <param name="ParameterNRfPlusList">WAVE mode output current value. <para><c>8 characters each</c></para> </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetWAVECURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            // The whole list is passed to Command128 in one call, so every value goes out in a
            // single message rather than one message per value.
            try
            {
                // The enumerable is handed to the builder as it is. An empty or null list is
                // neither rejected nor checked here, and what happens with it depends on
                // Command128.
                this.SendSetMessage(Commands.Command128(ParameterNRfPlusList), ValidateWaveCurrentSetReply, options);
                // True means the command was sent without NotImplementedException. It does not
                // confirm that any point was stored on the device.
                return true;
            }

            catch (NotImplementedException)
            {
                // The failure is notified before false is returned.
                this.NotifySetFailure(options);
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetWAVECURRent. The list is consumed by the builder when this
        /// method runs, not when the message is sent later.
        /// </summary>
        public virtual ISendMessage GetSetWAVECURRentMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command128(ParameterNRfPlusList), ValidateWaveCurrentSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is reported, and null is returned in place of a message.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command128 paths.
        /// </summary>
        protected virtual void ValidateWaveCurrentSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// WAVE mode output time is collectively specified.
        //<para>After this command, WAVE mode output time of the number sent is specified starting from the starting point.</para>
        //</summary>
        /// <param name="ParameterNRfPlusList">WAVE mode output time. <para><c>5 characters each</c></para> </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetWAVETIME(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            // The same pattern as SetWAVECURRent, but using the time command Command130.
            try
            {
                // The time values go out together in one message. The count and format of the
                // entries are not checked in this class.
                this.SendSetMessage(Commands.Command130(ParameterNRfPlusList), ValidateWaveTimeSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetWAVETIME. The list is read when this method runs.
        /// </summary>
        public virtual ISendMessage GetSetWAVETIMEMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command130(ParameterNRfPlusList), ValidateWaveTimeSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command130 paths.
        /// </summary>
        protected virtual void ValidateWaveTimeSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// WAVE mode output voltage value is collectively specified.
        //<para>After this command, WAVE mode output voltage values of the number sent is specified starting from the starting point.</para>
        //</summary>
        /// <param name="ParameterNRfPlusList">WAVE mode output voltage value. <para><c>8 characters each</c></para> </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetWAVEVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            // The voltage counterpart of SetWAVECURRent, using Command132.
            try
            {
                // The voltage list is sent as one message. No validation of the list is done here.
                this.SendSetMessage(Commands.Command132(ParameterNRfPlusList), ValidateWaveVoltageSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only for NotImplementedException.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetWAVEVOLTage, using the same command and validator.
        /// </summary>
        public virtual ISendMessage GetSetWAVEVOLTageMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command132(ParameterNRfPlusList), ValidateWaveVoltageSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command132 paths.
        /// </summary>
        protected virtual void ValidateWaveVoltageSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Initiates WAVE current writing. 
        //<para> You can do this when WAVE programming mode for the current is specified.</para>
        //<para>Writing ends when the maximum number of steps specified by a command is reached or by
        // termination command as described in Chapter 5, STEP. Please refer to the user’s manual.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetUploadWAVECURRent(MessageOptions options)
        {
            // Command129 takes no arguments. The setting it acts on must already be on the device,
            // and this class does not check the device state before sending.
            try
            {
                // Only the upload trigger is sent here. The values themselves come from other
                // commands such as SetWAVECURRent.
                this.SendSetMessage(Commands.Command129(), ValidateUploadWaveCurrentSetReply, options);
                // True only reports that the send call returned. Whether the device was in the
                // required mode shows up in the validated reply.
                return true;
            }

            catch (NotImplementedException)
            {
                // The failure is notified before false is returned.
                this.NotifySetFailure(options);
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetUploadWAVECURRent.
        /// </summary>
        public virtual ISendMessage GetSetUploadWAVECURRentMessage(MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command129(), ValidateUploadWaveCurrentSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command129 paths.
        /// </summary>
        protected virtual void ValidateUploadWaveCurrentSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Initiates WAVE time writing.
        //<para>You can do this when WAVE programming mode for the current and voltage are specified.</para>
        //<para>Writing ends when the maximum number of steps specified by a command is reached or by termination command as described in Chapter 5, STEP. Please refer to the user’s manual</para>.
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetUploadWAVETIME(MessageOptions options)
        {
            // This uses the same pattern as the other upload triggers. Command131 starts the WAVE
            // time upload.
            try
            {
                // No state check is made before sending. A device that is not in the required mode
                // reports this through the reply, which ValidateUploadWaveTimeSetReply handles.
                this.SendSetMessage(Commands.Command131(), ValidateUploadWaveTimeSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetUploadWAVETIME.
        /// </summary>
        public virtual ISendMessage GetSetUploadWAVETIMEMessage(MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command131(), ValidateUploadWaveTimeSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command131 paths.
        /// </summary>
        protected virtual void ValidateUploadWaveTimeSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Initiates WAVE voltage writing.
        //<para>You can do this when WAVE programming mode for the voltage is specified.</para>
        //<para>Writing ends when the maximum number of steps specified by a command is reached or by termination command as described in Chapter 5, STEP.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetUploadWAVEVOLTage(MessageOptions options)
        {
            // Command133 starts the WAVE voltage upload.
            try
            {
                // Only the trigger is sent here, with no data attached.
                this.SendSetMessage(Commands.Command133(), ValidateUploadWaveVoltageSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetUploadWAVEVOLTage.
        /// </summary>
        public virtual ISendMessage GetSetUploadWAVEVOLTageMessage(MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command133(), ValidateUploadWaveVoltageSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command133 paths.
        /// </summary>
        protected virtual void ValidateUploadWaveVoltageSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Sets the number of WAVE mode output points.
        //<para>The number of steps specifies the number of STEPs to be output in the WAVE mode. </para>
        //<para>Set a value smaller than the preset number of steps in the WAVE mode. </para>
        //<para>When a value greater than the preset number of steps is set, 
        //WAVE mode output runs for the preset number of steps.</para>
        //</summary>
        /// <param name="ParameterNR1">Sets the number of steps in R1 </param>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetNumberOfThePoints(string ParameterNR1, MessageOptions options)
        {
            // The point count is passed as a string. It is not parsed or range-checked here, so a
            // value above the preset step count reaches the device as given.
            try
            {
                // Command134 carries the count. What the device does with an out-of-range count is
                // decided by the device, not by this code.
                this.SendSetMessage(Commands.Command134(ParameterNR1), ValidateNumberOfPointsSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetNumberOfThePoints.
        /// </summary>
        public virtual ISendMessage GetSetNumberOfThePointsMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command134(ParameterNR1), ValidateNumberOfPointsSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command134 paths.
        /// </summary>
        protected virtual void ValidateNumberOfPointsSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Initiates LIST current writing.
        //<para>You can do this when LIST programming mode for the current is specified.</para>
        //<para> Writing ends when the maximum number of steps specified by a command is reached or by termination command as described in Chapter 5, STEP. Please refer to the user’s manual.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetUploadLISTCURRent(MessageOptions options)
        {
            // Command114 starts the LIST current upload. The command numbers here are not in the
            // same sequence as the WAVE upload commands.
            try
            {
                // No state check is made before sending. The reply validator handles the device's
                // answer.
                this.SendSetMessage(Commands.Command114(), ValidateUploadListCurrentSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of SetUploadLISTCURRent.
        /// </summary>
        public virtual ISendMessage GetSetUploadLISTCURRentMessage(MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command114(), ValidateUploadListCurrentSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command114 paths.
        /// </summary>
        protected virtual void ValidateUploadListCurrentSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Initiates LIST time writing.
        //<para> You can do this when LIST programming mode for the current and voltage are specified.</para>
        //<para>Writing ends when the maximum number of steps specified by a command is reached or by termination command
        // as described in Chapter 5, STEP. Please refer to the user’s manual.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetUploadLISTDWELL(MessageOptions options)
        {
            // Command116 starts the LIST dwell upload.
            try
            {
                // Only the trigger is sent here, with no data attached.
                this.SendSetMessage(Commands.Command116(), ValidateUploadListDwellSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of SetUploadLISTDWELL.
        /// </summary>
        public virtual ISendMessage GetSetUploadLISTDWELLMessage(MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command116(), ValidateUploadListDwellSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command116 paths.
        /// </summary>
        protected virtual void ValidateUploadListDwellSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Initiates LIST voltage writing.
        //<para> You can do this when LIST programming mode for the voltage is specified.</para>
        //<para> Writing ends when the maximum number of steps specified by a command is reached or by termination command as described in Chapter 5, STEP. </para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetUploadLISTVOLTage(MessageOptions options)
        {
            // Command118 starts the LIST voltage upload.
            try
            {
                // Only the trigger is sent here, with no data attached.
                this.SendSetMessage(Commands.Command118(), ValidateUploadListVoltageSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of SetUploadLISTVOLTage.
        /// </summary>
        public virtual ISendMessage GetSetUploadLISTVOLTageMessage(MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command118(), ValidateUploadListVoltageSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command118 paths.
        /// </summary>
        protected virtual void ValidateUploadListVoltageSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the WAVE mode output point.
        //<para>Returns the number of steped that is being output in the current WAVE mode.</para>
        //<para>(When WAVE mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryWAVECOUNter(MessageOptions options)
        {
            // Queries use SendQueryMessage and NotifyQueryFailure, so failures are reported as
            // query failures rather than set failures.
            try
            {
                // The queried value is not returned by this method. It reaches the caller only
                // through ValidateWaveCountQueryReply when the reply arrives.
                this.SendQueryMessage(Commands.Command135(), ValidateWaveCountQueryReply, options);
                // True means the query was sent. It does not mean a counter value has been
                // received.
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryWAVECOUNter, built with BuildQueryMessage to match the send
        /// path.
        /// </summary>
        public virtual ISendMessage GetQueryWAVECOUNterMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command135(), ValidateWaveCountQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// This is the only place the counter reply is handled. Overriding it changes how the
        /// counter value is checked.
        /// </summary>
        protected virtual void ValidateWaveCountQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the LIST mode output point.
        //<para>Returns the number of steps that is being output in the current LIST mode.</para>
        //<para>(When LIST mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryLISTCOUNter(MessageOptions options)
        {
            // Command136 queries the LIST counter. It uses the same query pattern as
            // QueryWAVECOUNter.
            try
            {
                // The result arrives only through ValidateListCountQueryReply.
                this.SendQueryMessage(Commands.Command136(), ValidateListCountQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryLISTCOUNter.
        /// </summary>
        public virtual ISendMessage GetQueryLISTCOUNterMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command136(), ValidateListCountQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command136 paths.
        /// </summary>
        protected virtual void ValidateListCountQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the WAVE/LIST mode output point.
        //<para>Returns the number of steps that is being output in the current WAVE mode.</para>
        //<para>(When WAVE/LIST mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryCOUNter(MessageOptions options)
        {
            // Command137 queries the combined WAVE/LIST counter.
            try
            {
                // The result arrives only through ValidateCountQueryReply.
                this.SendQueryMessage(Commands.Command137(), ValidateCountQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of QueryCOUNter.
        /// </summary>
        public virtual ISendMessage GetQueryCOUNterMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command137(), ValidateCountQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command137 paths.
        /// </summary>
        protected virtual void ValidateCountQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the LIST mode output current.
        //<para>Returns the current LIST mode output current value.</para>
        //<para>(When LIST mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryLISTCURRent(MessageOptions options)
        {
            // Command138 queries the LIST current.
            try
            {
                // The value is delivered only to ValidateListCurrentQueryReply.
                this.SendQueryMessage(Commands.Command138(), ValidateListCurrentQueryReply, options);
                return true;
            }
            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryLISTCURRent.
        /// </summary>
        public virtual ISendMessage GetQueryLISTCURRentMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command138(), ValidateListCurrentQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }
        /// <summary>
        /// Shared by both Command138 paths.
        /// </summary>
        protected virtual void ValidateListCurrentQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the LIST mode output time.
        //<para>Returns the current LIST mode output time setting.</para>
        //<para>(When LIST mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryLISTDWELL(MessageOptions options)
        {
            // Command139 queries the LIST dwell time.
            try
            {
                // The value is delivered only to ValidateListDwellQueryReply.
                this.SendQueryMessage(Commands.Command139(), ValidateListDwellQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryLISTDWELL.
        /// </summary>
        public virtual ISendMessage GetQueryLISTDWELLMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command139(), ValidateListDwellQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command139 paths.
        /// </summary>
        protected virtual void ValidateListDwellQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the LIST mode output voltage.
        //<para>Returns the current LIST mode output voltage value.</para>s
        //<para>(When LIST mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryLISTVOLTage(MessageOptions options)
        {
            // Command140 queries the LIST voltage.
            try
            {
                // The value is delivered only to ValidateListVoltageQueryReply.
                this.SendQueryMessage(Commands.Command140(), ValidateListVoltageQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryLISTVOLTage.
        /// </summary>
        public virtual ISendMessage GetQueryLISTVOLTageMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command140(), ValidateListVoltageQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command140 paths.
        /// </summary>
        protected virtual void ValidateListVoltageQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the load point configured in LIST mode.
        //<para>Returns the point at which load is connected ( ON) in LIST mode.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryLOAD(MessageOptions options)
        {
            // Command141 queries the LIST load point.
            try
            {
                // The value is delivered only to ValidateLoadQueryReply.
                this.SendQueryMessage(Commands.Command141(), ValidateLoadQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryLOAD.
        /// </summary>
        public virtual ISendMessage GetQueryLOADMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command141(), ValidateLoadQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command141 paths.
        /// </summary>
        protected virtual void ValidateLoadQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the number of LIST mode output points.
        //<para>Returns thenumber of LIST mode output setting points.</para>
        //<para>(When LIST mode is not being output, a value executing the STEP is returned).</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryLISTSTEP(MessageOptions options)
        {
            // Command142 queries the LIST step count. It is the read counterpart of the Command124
            // setters.
            try
            {
                // The value is delivered only to ValidateListStepQueryReply.
                this.SendQueryMessage(Commands.Command142(), ValidateListStepQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryLISTSTEP.
        /// </summary>
        public virtual ISendMessage GetQueryLISTSTEPMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command142(), ValidateListStepQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command142 paths.
        /// </summary>
        protected virtual void ValidateListStepQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the number of WAVE mode output points 
        //<para>Returns the number of WAVE mode output setting points. </para>
        //<para>(When WAVE mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryWAVESTEP(MessageOptions options)
        {
            // Command143 queries the WAVE step count.
            try
            {
                // The value is delivered only to ValidateWaveStepQueryReply.
                this.SendQueryMessage(Commands.Command143(), ValidateWaveStepQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryWAVESTEP.
        /// </summary>
        public virtual ISendMessage GetQueryWAVESTEPMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command143(), ValidateWaveStepQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command143 paths.
        /// </summary>
        protected virtual void ValidateWaveStepQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the number of steps for the WAVE/LIST mode.
        //<para>Returns the number of substeps to operate in the current WAVE/LIST mode.</para>
        //<para>(When WAVE/LIST mode is not being output, a value executing the STEP is returned).</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QuerySTEP(MessageOptions options)
        {
            // Command144 queries the step count for whichever mode is active.
            try
            {
                // The value is delivered only to ValidateStepQueryReply.
                this.SendQueryMessage(Commands.Command144(), ValidateStepQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTEP.
        /// </summary>
        public virtual ISendMessage GetQuerySTEPMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command144(), ValidateStepQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command144 paths.
        /// </summary>
        protected virtual void ValidateStepQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the WAVE mode output time.
        //<para>Returns the current WAVE mode output time setting.</para>
        //<para>(When WAVE mode is not being output, a value executing the STEP is returned).</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryWAVETIME(MessageOptions options)
        {
            // Command145 queries the WAVE output time.
            try
            {
                // The value is delivered only to ValidateWaveTimeQueryReply.
                this.SendQueryMessage(Commands.Command145(), ValidateWaveTimeQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryWAVETIME.
        /// </summary>
        public virtual ISendMessage GetQueryWAVETIMEMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command145(), ValidateWaveTimeQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command145 paths.
        /// </summary>
        protected virtual void ValidateWaveTimeQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the WAVE mode output current.
        //<para>Returns the current WAVE mode output current setting.</para>
        //<para>(When WAVE mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryWAVECURRent(MessageOptions options)
        {
            // Command146 queries the WAVE output current.
            try
            {
                // The value is delivered only to ValidateWaveCurrentQueryReply.
                this.SendQueryMessage(Commands.Command146(), ValidateWaveCurrentQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryWAVECURRent.
        /// </summary>
        public virtual ISendMessage GetQueryWAVECURRentMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command146(), ValidateWaveCurrentQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command146 paths.
        /// </summary>
        protected virtual void ValidateWaveCurrentQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the WAVE mode output voltage.
        //<para>Returns the current WAVE mode output voltage value.</para>
        //<para>(When WAVE mode is not being output, a value executing the STEP is returned)</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryWAVEVOLTage(MessageOptions options)
        {
            // Command147 queries the WAVE output voltage.
            try
            {
                // The value is delivered only to ValidateWaveVoltageQueryReply.
                this.SendQueryMessage(Commands.Command147(), ValidateWaveVoltageQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The query failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QueryWAVEVOLTage.
        /// </summary>
        public virtual ISendMessage GetQueryWAVEVOLTageMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command147(), ValidateWaveVoltageQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command147 paths.
        /// </summary>
        protected virtual void ValidateWaveVoltageQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Queries the number of WAVE mode output points.
        //<para>Returns the number of WAVE mode output setting points.</para> 
        //<para>(When WAVE mode is not being output, a value executing the STEP is returned).</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool QueryNumberOfThePoints(MessageOptions options)
        {
            // Only NotImplementedException is caught here. It is reported through the options, and
            // false is returned.
            try
            {
                this.SendQueryMessage(Commands.Command148(), ValidateNumberOfPointsQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                // The failure is notified before false is returned.
                this.NotifyQueryFailure(options);
                return false;
            }//end of catch
        }
        /// <summary>
        /// The build-only form of QueryNumberOfThePoints. It uses the same builder and failure
        /// notification as the send path.
        /// </summary>
        public virtual ISendMessage GetQueryNumberOfThePointsMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command148(), ValidateNumberOfPointsQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command148 paths.
        /// </summary>
        protected virtual void ValidateNumberOfPointsQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Enables the condition in which STATus:OPERation event is generated.
        //<para>Sets the OPERation Status Enables register to use the event register and the enable register to trigger an OPERation status event. </para>
        //<para>An OPERation status event occurs when a status is set in the event register.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetSTATusOPERationENABle(string ParameterNR1, MessageOptions options)
        {
            // The enable mask is passed as a string. It is not checked as a number or against any
            // bit range here.
            try
            {
                // Command149 writes the OPERation enable mask. Only events whose bits are set in
                // this mask can raise an OPERation status event.
                this.SendSetMessage(Commands.Command149(ParameterNR1), ValidateStatusOperationEnableSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of SetSTATusOPERationENABle.
        /// </summary>
        public virtual ISendMessage GetSetSTATusOPERationENABleMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command149(ParameterNR1), ValidateStatusOperationEnableSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command149 paths.
        /// </summary>
        protected virtual void ValidateStatusOperationEnableSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Enables the condition in which STATus:QUEStionable event is generated.
        //<para>Sets the QUEStionable status Enable register to use the event register and the event enable register to trigger a QUEStionable status event. </para>
        //<para>A QUEStionable status event occurs when a status is set in the event register.</para>
        //</summary>
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetSTATusQUEStionableENABle(string ParameterNR1, MessageOptions options)
        {
            // The QUEStionable mask is forwarded as given, with no range check in this class.
            try
            {
                // Command150 writes the QUEStionable enable mask.
                this.SendSetMessage(Commands.Command150(ParameterNR1), ValidateStatusQuestionableEnableSetReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of SetSTATusQUEStionableENABle.
        /// </summary>
        public virtual ISendMessage GetSetSTATusQUEStionableENABleMessage(string ParameterNR1, MessageOptions options)
        {

            try
            {
                return this.BuildSetMessage(Commands.Command150(ParameterNR1), ValidateStatusQuestionableEnableSetReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifySetFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command150 paths.
        /// </summary>
        protected virtual void ValidateStatusQuestionableEnableSetReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Reads the OPERation event register. The value reaches the caller only through
        /// ValidateStatusOperationQueryReply.
        /// </summary>
        public virtual bool QuerySTATusOPERation(MessageOptions options)
        {
            try
            {
                // The event, condition and enable registers each have their own command and
                // validator, so the three replies are never mixed up.
                this.SendQueryMessage(Commands.Command151(), ValidateStatusOperationQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                // The query failure is notified before false is returned.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTATusOPERation.
        /// </summary>
        public virtual ISendMessage GetQuerySTATusOPERationMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command151(), ValidateStatusOperationQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command151 paths.
        /// </summary>
        protected virtual void ValidateStatusOperationQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Reads the OPERation condition register through Command152. This is a different register
        /// from the event register read by QuerySTATusOPERation.
        /// </summary>
        public virtual bool QuerySTATusOPERationCONDition(MessageOptions options)
        {
            try
            {
                // The value is delivered only to ValidateStatusOperationConditionQueryReply.
                this.SendQueryMessage(Commands.Command152(), ValidateStatusOperationConditionQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                // The query failure is notified before false is returned.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTATusOPERationCONDition.
        /// </summary>
        public virtual ISendMessage GetQuerySTATusOPERationCONDitionMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command152(), ValidateStatusOperationConditionQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command152 paths.
        /// </summary>
        protected virtual void ValidateStatusOperationConditionQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Reads back the mask written by SetSTATusOPERationENABle.
        /// </summary>
        public virtual bool QuerySTATusOPERationENABle(MessageOptions options)
        {
            try
            {
                // The value is delivered only to ValidateStatusOperationEnableQueryReply.
                this.SendQueryMessage(Commands.Command153(), ValidateStatusOperationEnableQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                // The query failure is notified before false is returned.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTATusOPERationENABle.
        /// </summary>
        public virtual ISendMessage GetQuerySTATusOPERationENABleMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command153(), ValidateStatusOperationEnableQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command153 paths.
        /// </summary>
        protected virtual void ValidateStatusOperationEnableQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Reads the QUEStionable event register through Command154.
        /// </summary>
        public virtual bool QuerySTATusQUEStionable(MessageOptions options)
        {
            try
            {
                // The value is delivered only to ValidateStatusQuestionableQueryReply.
                this.SendQueryMessage(Commands.Command154(), ValidateStatusQuestionableQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                // The query failure is notified before false is returned.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTATusQUEStionable.
        /// </summary>
        public virtual ISendMessage GetQuerySTATusQUEStionableMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command154(), ValidateStatusQuestionableQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command154 paths.
        /// </summary>
        protected virtual void ValidateStatusQuestionableQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Reads the QUEStionable condition register through Command155.
        /// </summary>
        public virtual bool QuerySTATusQUEStionableCONDition(MessageOptions options)
        {
            try
            {
                // The value is delivered only to ValidateStatusQuestionableConditionQueryReply.
                this.SendQueryMessage(Commands.Command155(), ValidateStatusQuestionableConditionQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                // The query failure is notified before false is returned.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTATusQUEStionableCONDition.
        /// </summary>
        public virtual ISendMessage GetQuerySTATusQUEStionableCONDitionMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command155(), ValidateStatusQuestionableConditionQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command155 paths.
        /// </summary>
        protected virtual void ValidateStatusQuestionableConditionQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }

        /// <summary>
        /// Reads back the mask written by SetSTATusQUEStionableENABle.
        /// </summary>
        public virtual bool QuerySTATusQUEStionableENABle(MessageOptions options)
        {
            try
            {
                // The value is delivered only to ValidateStatusQuestionableEnableQueryReply.
                this.SendQueryMessage(Commands.Command156(), ValidateStatusQuestionableEnableQueryReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifyQueryFailure(options);
                // The query failure is notified before false is returned.
                return false;
            }//end of catch
        }

        /// <summary>
        /// The build-only form of QuerySTATusQUEStionableENABle.
        /// </summary>
        public virtual ISendMessage GetQuerySTATusQUEStionableENABleMessage(MessageOptions options)
        {

            try
            {
                return this.BuildQueryMessage(Commands.Command156(), ValidateStatusQuestionableEnableQueryReply, options);
            }
            catch (NotImplementedException)
            {
                // The failure is notified, and then null is returned.
                this.NotifyQueryFailure(options);
                return null;
            }//end of catch
        }

        /// <summary>
        /// Shared by both Command156 paths.
        /// </summary>
        protected virtual void ValidateStatusQuestionableEnableQueryReply(IValidateReceivedMessage answerMessage)
        {
            this.ProcessValidatedResponse(answerMessage);
        }



        /// <summary>
        /// Specifies this as the controller of the current DC Power Supply.
        //<para>After executing this command, command-receiving indicator REMOTE LED is lit.</para>
        //<para>This external controller switches the active/standby (master/slave) connections of this system depending on the operating details.</para>
        //</summary>
        /// <param name="ParameterDSC">0 (slave)/1 (master) /2 (master)<para><c>1 character each.</c></para></param> 
        /// <returns>
        /// <see langword="true" /> if successful; otherwise <see langword="false" />. 
        /// </returns>
        public virtual bool SetSYSTemREMote(string ParameterDSC, MessageOptions options)
        {
            // The mode character is not checked here. Any string reaches Command157 as given.
            try
            {
                // The remote-mode reply is checked by ValidateSetRemoteReply, which is not
                // declared in this part of the class.
                this.SendSetMessage(Commands.Command157(ParameterDSC), ValidateSetRemoteReply, options);
                return true;
            }

            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                // False is returned only when the command is unsupported. Any other exception
                // propagates to the caller.
                return false;
            }//end of catch
        }
    }
}
