/*
 * Exposes the power supply's common queries, display, instrument, global, measurement and output
 * commands as pairs of virtual members: one sends a command at once and returns a bool, the other
 * only builds the ISendMessage and hands it back for the caller to send. Each member gets its
 * numbered command content from Commands, attaches a response-validation callback and passes both
 * to the shared query or set helpers. The GLOBal setters instead build a MessagePair and a
 * SendSetMessage by hand and pass them to SendMessage. A NotImplementedException raised while
 * building or sending becomes a query or set failure notice plus a false or null result. Every
 * validation callback defined here forwards to ProcessValidatedResponse, and because each is
 * virtual, a derived class can override one to treat a single command's reply differently.
 */
using System;

using VirtualControlPanel.Communications;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.UserMessages;

namespace DeviceProgramming
{
    internal abstract partial class ProgrammingBase : IDCProgramming, IProgramming
    {
        /**
         * Query the ESR of the power supply
         */
        public virtual ISendMessage GetQueryESRMessage(MessageOptions options)
        {
            // Only NotImplementedException is caught; any other exception from building the
            // command reaches the caller unchanged.
            try
            {
                // The command content and its validation callback are packaged but not sent, so
                // the caller decides when and how the returned message goes out.
                return BuildQueryMessage(Commands.Command013(), new ValidateReceivedMessageCallback(ValidateEsrResponse), options);
            }
            catch (NotImplementedException)
            {
                // The caller's own options are passed to the failure notice, so it is reported
                // with the same settings the request would have used.
                NotifyQueryFailure(options);
                // Null means no message could be built for this device, so callers must check
                // before sending or queuing the result.
                return null;
            }
        }
        /// <summary>
        /// The delegate created from this method uses virtual dispatch, so an override in a derived
        /// class handles every ESR reply built above.
        /// </summary>
        protected virtual void ValidateEsrResponse(IValidateReceivedMessage r)
        {
            // The base class applies no ESR-specific parsing; the reply goes through the shared
            // response processing.
            ProcessValidatedResponse(r);
        }

        /**
         * Query the name of the power supply
         */
        public virtual bool QueryIDN(MessageOptions options)
        {
            // The catch turns an unsupported command into a false return rather than an exception
            // for callers of QueryIDN.
            try
            {
                // Command014 and ValidateIdnResponse are also used by GetQueryIDNMessage, so both
                // routes send identical content and handle the reply the same way.
                SendQueryMessage(Commands.Command014(), new ValidateReceivedMessageCallback(ValidateIdnResponse), options);
                // True only means the send returned without NotImplementedException; the device's
                // answer arrives later through the callback, not through this return value.
                return true;
            }
            catch (NotImplementedException)
            {
                // Uses the query-failure path, not the set-failure path, because this is a read
                // from the device.
                NotifyQueryFailure(options);
                // False is the only signal of failure here; no exception leaves this method for an
                // unsupported command.
                return false;
            }

        }

        /// <summary>
        /// Builds the same IDN query as QueryIDN without sending it; the caller owns the returned
        /// message.
        /// </summary>
        public virtual ISendMessage GetQueryIDNMessage(MessageOptions options)
        {
            try
            {
                // Returning the built message straight from the try keeps the failure branch as
                // the only place that yields null.
                return BuildQueryMessage(Commands.Command014(), new ValidateReceivedMessageCallback(ValidateIdnResponse), options);
            }
            catch (NotImplementedException)
            {
                // Notifies failure even though nothing was sent, so a caller that gets null has
                // also had the failure reported.
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Shared by the immediate and the built IDN query, so an override changes reply handling
        /// for both.
        /// </summary>
        protected virtual void ValidateIdnResponse(IValidateReceivedMessage r)
        {
            // Forwards unchanged; the shared processing decides what to do with the validated
            // reply.
            ProcessValidatedResponse(r);
        }

        /**
         * Query the OPC of the power supply
         */
        public virtual bool QueryOPC(MessageOptions options)
        {
            // Same shape as QueryIDN: send, report true, or notify and report false when the
            // command is not available.
            try
            {
                // Command015 pairs with ValidateOpcResponse here and in GetQueryOPCMessage;
                // changing one without the other would make the two routes handle replies
                // differently.
                SendQueryMessage(Commands.Command015(), new ValidateReceivedMessageCallback(ValidateOpcResponse), options);
                // The OPC reply is not awaited here; this true only confirms the query was handed
                // to the sending path.
                return true;
            }
            catch (NotImplementedException)
            {
                // A query failure notice is raised once per failed call, with the caller's
                // options.
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Lets a caller obtain the OPC query as a message object instead of sending it
        /// immediately.
        /// </summary>
        public virtual ISendMessage GetQueryOPCMessage(MessageOptions options)
        {
            try
            {
                // Built through the shared query builder, so the message carries the OPC callback
                // that runs when a reply is validated.
                return BuildQueryMessage(Commands.Command015(), new ValidateReceivedMessageCallback(ValidateOpcResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                // A null return pairs with the failure notice just raised.
                return null;
            }
        }
        /// <summary>
        /// Virtual so a derived device class can interpret the OPC reply itself while the send code
        /// stays shared.
        /// </summary>
        protected virtual void ValidateOpcResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query the OPT of the power supply
         */
        public virtual bool QueryOPT(MessageOptions options)
        {
            // If Command016 or the send throws NotImplementedException, control goes to the catch
            // and true is never returned.
            try
            {
                // OPT uses the parameterless Command016. SetINSTrumentNSELect uses Command030,
                // which takes a parameter, so keep the two apart.
                SendQueryMessage(Commands.Command016(), new ValidateReceivedMessageCallback(ValidateOptResponse), options);
                // Reached only after the send call returns normally.
                return true;
            }
            catch (NotImplementedException)
            {
                // Reports the OPT query as failed using the caller's options.
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the parameterless Command016 OPT query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryOPTMessage(MessageOptions options)
        {
            try
            {
                // The builder attaches ValidateOptResponse, so the reply is routed the same way as
                // for QueryOPT.
                return BuildQueryMessage(Commands.Command016(), new ValidateReceivedMessageCallback(ValidateOptResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                // Null marks an OPT query that could not be built.
                return null;
            }
        }
        /// <summary>
        /// Receives the validated reply to either OPT route.
        /// </summary>
        protected virtual void ValidateOptResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }


        /**
         * Query the PSC of the power supply
         */
        public virtual bool QueryPSC(MessageOptions options)
        {
            // Sends the PSC query immediately and reports whether the send path accepted it.
            try
            {
                // Command017 is the content for both PSC routes; the reply goes to
                // ValidatePscResponse.
                SendQueryMessage(Commands.Command017(), new ValidateReceivedMessageCallback(ValidatePscResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                // Returned after the failure notice when the PSC command is not implemented.
                return false;
            }
        }
        /// <summary>
        /// Same PSC query as QueryPSC, returned as a message instead of sent.
        /// </summary>
        public virtual ISendMessage GetQueryPSCMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command017(), new ValidateReceivedMessageCallback(ValidatePscResponse), options);
            }
            catch (NotImplementedException)
            {
                // A caller of the builder still gets the query-failure notice even though it may
                // never send anything.
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Base handling of a PSC reply is the shared processing; override to add device-specific
        /// handling.
        /// </summary>
        protected virtual void ValidatePscResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query the SRE of the power supply
         */
        public virtual bool QuerySRE(MessageOptions options)
        {
            // Sends the SRE query right away and reports whether that was possible.
            try
            {
                // Command018 with ValidateSreResponse, matching the builder below.
                SendQueryMessage(Commands.Command018(), new ValidateReceivedMessageCallback(ValidateSreResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Failure is signalled both by this notice and by the false return.
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the SRE query message without sending it.
        /// </summary>
        public virtual ISendMessage GetQuerySREMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command018(), new ValidateReceivedMessageCallback(ValidateSreResponse), options);
            }
            catch (NotImplementedException)
            {
                // Notifies, then returns null, so callers do not need to raise their own failure
                // notice.
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Runs for replies to either SRE route.
        /// </summary>
        protected virtual void ValidateSreResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }


        /**
         * Query the STB of the power supply
         */
        public virtual bool QuerySTB(MessageOptions options)
        {
            // Sends the STB query immediately.
            try
            {
                // Command019 is shared with GetQuerySTBMessage, and both use ValidateStbResponse.
                SendQueryMessage(Commands.Command019(), new ValidateReceivedMessageCallback(ValidateStbResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // The query-failure notice uses the same options the query would have used.
                NotifyQueryFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Returns the STB query as an unsent message for the caller to dispatch.
        /// </summary>
        public virtual ISendMessage GetQuerySTBMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command019(), new ValidateReceivedMessageCallback(ValidateStbResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                // Null after the failure notice means no STB message exists for this device.
                return null;
            }
        }
        /// <summary>
        /// Override to interpret the STB reply; the base only forwards it.
        /// </summary>
        protected virtual void ValidateStbResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query the TST of the power supply
         */
        public virtual bool QueryTST(MessageOptions options)
        {
            // Sends the TST query immediately.
            try
            {
                // Command020 with ValidateTstResponse; the builder below uses the same pair.
                SendQueryMessage(Commands.Command020(), new ValidateReceivedMessageCallback(ValidateTstResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // A missing TST implementation is reported as a query failure, not as a thrown
                // exception.
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the TST query message without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryTSTMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command020(), new ValidateReceivedMessageCallback(ValidateTstResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// The TST reply, from either route, is handled here.
        /// </summary>
        protected virtual void ValidateTstResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Begin a measurement trigger
         */
        public virtual bool SetINITIate(MessageOptions options)
        {

            // A parameterless set command: unlike the queries, failure here is reported through
            // the set-failure path.
            try
            {
                // Command021 goes through SendSetMessage, the set counterpart of SendQueryMessage,
                // with its own reply callback.
                SendSetMessage(Commands.Command021(), new ValidateReceivedMessageCallback(ValidateSetInitiateResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Set failures use NotifySetFailure, so listeners can tell a failed setting apart
                // from a failed read.
                NotifySetFailure(options);
                return false;
            }
        }


        /// <summary>
        /// Builds the INITiate set message without sending it.
        /// </summary>
        public virtual ISendMessage GetSetINITIateMessage(MessageOptions options)
        {

            try
            {
                // Uses BuildSetMessage, so the returned message is a set, not a query, and carries
                // ValidateSetInitiateResponse.
                return BuildSetMessage(Commands.Command021(), new ValidateReceivedMessageCallback(ValidateSetInitiateResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                // Null here follows the set-failure notice just raised.
                return null;
            }
        }
        /// <summary>
        /// Checks the acknowledgement of the INITiate set; the base forwards it unchanged.
        /// </summary>
        protected virtual void ValidateSetInitiateResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * This command controls whether there are ongoing measurements or
         * there is just one measurement when INITiate is sent
         */
        public virtual bool SetINITIateCONTinuous(string ParameterBool, MessageOptions options)
        {
            // ParameterBool is passed through as text; this method does not check or convert its
            // value.
            try
            {
                // Command022 receives the parameter, so the caller's string becomes part of the
                // command content.
                SendSetMessage(Commands.Command022(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetInitiateContinuousResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                // Raised when the INITiate:CONTinuous set is not implemented for this device.
                NotifySetFailure(options);
                return false;
            }



        }
        /// <summary>
        /// Builds the INITiate:CONTinuous set with the caller's parameter but leaves sending to the
        /// caller.
        /// </summary>
        public virtual ISendMessage GetSetINITIateCONTinuousMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                // Same command and callback as SetINITIateCONTinuous, so both routes set the mode
                // the same way.
                return BuildSetMessage(Commands.Command022(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetInitiateContinuousResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                // Null marks a set message that could not be built.
                return null;
            }



        }
        /// <summary>
        /// Handles the acknowledgement of a continuous-mode set; the current mode is read back
        /// through QueryINITIateCONTinuous instead.
        /// </summary>
        protected virtual void ValidateSetInitiateContinuousResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }


        /// <summary>
        /// Sends the display flash set at once; ParameterBool is forwarded to Command023 as given.
        /// </summary>
        public virtual bool SetDISPlayFLASh(string ParameterBool, MessageOptions options)
        {
            try
            {
                // Command023 takes the caller's text unchanged; the reply goes to
                // ValidateSetDisplayFlashResponse.
                SendSetMessage(Commands.Command023(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetDisplayFlashResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                // False after the set-failure notice when the flash command is unavailable.
                return false;
            }


        }
        /// <summary>
        /// Message-building twin of SetDISPlayFLASh with the same command and callback.
        /// </summary>
        public virtual ISendMessage GetSetDISPlayFLAShMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command023(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetDisplayFlashResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }



        }
        /// <summary>
        /// QueryDISPlayFLASh uses a different callback, ValidateDisplayFlashQueryResponse, so set
        /// and query replies can be handled separately.
        /// </summary>
        protected virtual void ValidateSetDisplayFlashResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /// <summary>
        /// Sends the display test set at once with the caller's ParameterBool.
        /// </summary>
        public virtual bool SetDISPlayTEST(string ParameterBool, MessageOptions options)
        {
            try
            {
                // Command024 carries the parameter; ValidateSetDisplayTestResponse gets the reply.
                SendSetMessage(Commands.Command024(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetDisplayTestResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                // Reported as a set failure with the caller's options, then false.
                return false;
            }


        }
        /// <summary>
        /// Builds the display test set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetDISPlayTESTMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command024(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetDisplayTestResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }



        }
        /// <summary>
        /// Handles the acknowledgement of a display test set, from either route.
        /// </summary>
        protected virtual void ValidateSetDisplayTestResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /// <summary>
        /// Sends the display state set at once with the caller's ParameterBool.
        /// </summary>
        public virtual bool SetDISPlaySTATe(string ParameterBool, MessageOptions options)
        {
            try
            {
                // Command025 with ValidateSetDisplayStateResponse; the builder below uses the same
                // pair.
                SendSetMessage(Commands.Command025(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetDisplayStateResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }


        }
        /// <summary>
        /// Builds the display state set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetDISPlaySTATeMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command025(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetDisplayStateResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }



        }
        /// <summary>
        /// The display state set reply; QueryDISPlaySTATe's reply goes to
        /// ValidateDisplayStateQueryResponse instead.
        /// </summary>
        protected virtual void ValidateSetDisplayStateResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query the INITIateCONTinuous
         */
        public virtual bool QueryINITIateCONTinuous(MessageOptions options)
        {
            // Reads back the mode written by SetINITIateCONTinuous, using a parameterless query
            // command.
            try
            {
                // Command026 is the query form, separate from the set's Command022, and has its
                // own callback.
                SendQueryMessage(Commands.Command026(), new ValidateReceivedMessageCallback(ValidateInitiateContinuousQueryResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // This read uses the query-failure notice even though it concerns a setting.
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the INITiate:CONTinuous query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryINITIateCONTinuousMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command026(), new ValidateReceivedMessageCallback(ValidateInitiateContinuousQueryResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Override here to interpret the returned mode; the base forwards the reply.
        /// </summary>
        protected virtual void ValidateInitiateContinuousQueryResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /// <summary>
        /// Reads the display state with parameterless Command027.
        /// </summary>
        public virtual bool QueryDISPlaySTATe(MessageOptions options)
        {
            try
            {
                // Uses ValidateDisplayStateQueryResponse, not the set callback, so query replies
                // stay separate.
                SendQueryMessage(Commands.Command027(), new ValidateReceivedMessageCallback(ValidateDisplayStateQueryResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the display state query for the caller to send.
        /// </summary>
        public virtual ISendMessage GetQueryDISPlaySTATeMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command027(), new ValidateReceivedMessageCallback(ValidateDisplayStateQueryResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }



        }
        /// <summary>
        /// Handles the display state value returned by either query route.
        /// </summary>
        protected virtual void ValidateDisplayStateQueryResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /// <summary>
        /// Reads the display flash setting with parameterless Command028.
        /// </summary>
        public virtual bool QueryDISPlayFLASh(MessageOptions options)
        {
            try
            {
                // Paired with ValidateDisplayFlashQueryResponse here and in the builder below.
                SendQueryMessage(Commands.Command028(), new ValidateReceivedMessageCallback(ValidateDisplayFlashQueryResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the display flash query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryDISPlayFLAShMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command028(), new ValidateReceivedMessageCallback(ValidateDisplayFlashQueryResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }



        }
        /// <summary>
        /// Handles the flash value returned by either query route.
        /// </summary>
        protected virtual void ValidateDisplayFlashQueryResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }


        /**
         * Set the INSTrument:COUPle settings.
         */
        public virtual bool SetINSTrumentCOUPle(string ParameterDSC, MessageOptions options)
        {

            // ParameterDSC is passed to Command029 as text; no check of the value is made here.
            try
            {
                // The couple setting and its acknowledgement callback go through the shared set
                // path.
                SendSetMessage(Commands.Command029(ParameterDSC), new ValidateReceivedMessageCallback(ValidateSetInstrumentCoupleResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                // Set-failure notice for an unavailable INSTrument:COUPle command.
                NotifySetFailure(options);
                return false;
            }


        }
        /// <summary>
        /// Builds the INSTrument:COUPle set with the caller's parameter but does not send it.
        /// </summary>
        public virtual ISendMessage GetSetINSTrumentCOUPleMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command029(ParameterDSC), new ValidateReceivedMessageCallback(ValidateSetInstrumentCoupleResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }



        }
        /// <summary>
        /// Handles the acknowledgement of a couple set from either route.
        /// </summary>
        protected virtual void ValidateSetInstrumentCoupleResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Set the INSTrument:NSELect submenu.
         */
        public virtual bool SetINSTrumentNSELect(string ParameterNR1, MessageOptions options)
        {

            // ParameterNR1 is forwarded as text to Command030; its numeric form is not checked
            // here.
            try
            {
                // This uses Command030, which takes a parameter and is distinct from the OPT
                // query's Command016().
                SendSetMessage(Commands.Command030(ParameterNR1), new ValidateReceivedMessageCallback(ValidateSetInstrumentSelectResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                // If Command030 is not implemented, the selection is reported as a failed set.
                NotifySetFailure(options);
                return false;
            }


        }
        /// <summary>
        /// Builds the NSELect set with the caller's output number without sending it.
        /// </summary>
        public virtual ISendMessage GetSetINSTrumentNSELectMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // Same Command030 and callback as SetINSTrumentNSELect.
                return BuildSetMessage(Commands.Command030(ParameterNR1), new ValidateReceivedMessageCallback(ValidateSetInstrumentSelectResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }



        }
        /// <summary>
        /// Acknowledgement of an output-selection set; the selected output is read back through
        /// QueryINSTrumentNSELect.
        /// </summary>
        protected virtual void ValidateSetInstrumentSelectResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query the INSTrument:NSELect? for the currently selected output
         * set for remote programming.
         */
        public virtual bool QueryINSTrumentNSELect(MessageOptions options)
        {
            // Sends the NSELect query, parameterless Command031, immediately.
            try
            {
                // The reply, the currently selected output, goes to
                // ValidateInstrumentSelectQueryResponse.
                SendQueryMessage(Commands.Command031(), new ValidateReceivedMessageCallback(ValidateInstrumentSelectQueryResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the NSELect query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryINSTrumentNSELectMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command031(), new ValidateReceivedMessageCallback(ValidateInstrumentSelectQueryResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Handles the selected-output value from either query route.
        /// </summary>
        protected virtual void ValidateInstrumentSelectQueryResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /// <summary>
        /// The GLOBal setters build the message by hand instead of calling the SendSetMessage
        /// helper, then send it through SendMessage.
        /// </summary>
        public virtual bool SetGLOBalRCL(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // Getting the content first means an unsupported Command032 throws before any
                // message object is created.
                IProgramContent cmd = Commands.Command032(ParameterNR1);
                // The MessagePair carries ValidateSetGlobalRecallResponse; its other arguments are
                // fixed here and are the same in every GLOBal setter.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                // SendSetMessage here is the message type, not the helper method of the same name
                // used elsewhere in this class.
                SendSetMessage s = new SendSetMessage(cmd, res, options);
                // Sent only after the command and reply handler are both in place; true follows if
                // SendMessage returns without NotImplementedException.
                SendMessage(s);
                return true;
            }
            catch (NotImplementedException)
            {
                // Both a failed build and a failed send end here as a set failure.
                NotifySetFailure(options);
                return false;
            }

        }


        /// <summary>
        /// Builds the recall message exactly as SetGLOBalRCL does, but returns it without calling
        /// SendMessage.
        /// </summary>
        public virtual ISendMessage GetSetGLOBalRCLMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent cmd = Commands.Command032(ParameterNR1);
                // Must match the MessagePair in SetGLOBalRCL, or the two routes would handle the
                // recall reply differently.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                // The caller now owns the message and must send it for the recall to happen.
                return new SendSetMessage(cmd, res, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the acknowledgement of a recall from either route.
        /// </summary>
        protected virtual void ValidateSetGlobalRecallResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Reset the power supply
         */
        public virtual bool SetGLOBalRST(MessageOptions options)
        {
            try
            {
                // Parameterless Command033; a NotImplementedException here skips the send and goes
                // to the catch.
                IProgramContent cmd = Commands.Command033();
                // Same fixed MessagePair layout as the other GLOBal setters, with the reset
                // callback.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                SendSetMessage s = new SendSetMessage(cmd, res, options);
                // The reset is dispatched through SendMessage, the same path the built message
                // would take.
                SendMessage(s);
                return true;
            }
            catch (NotImplementedException)
            {
                // A reset that cannot be built or sent is reported as a set failure with the
                // caller's options.
                NotifySetFailure(options);
                return false;
            }
        }


        /// <summary>
        /// Builds the reset message without sending it; nothing is sent unless the caller
        /// dispatches the result.
        /// </summary>
        public virtual ISendMessage GetSetGLOBalRSTMessage(MessageOptions options)
        {
            try
            {
                IProgramContent cmd = Commands.Command033();
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                // Returns the same message shape SetGLOBalRST sends.
                return new SendSetMessage(cmd, res, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Reset acknowledgements from either route end here.
        /// </summary>
        protected virtual void ValidateSetGlobalResetResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
        * Save the instrument's state.
        */
        public virtual bool SetGLOBalSAV(string ParameterNR1, MessageOptions options)
        {
            try
            {
                // ParameterNR1 is forwarded as text to Command034; no value check happens here.
                IProgramContent cmd = Commands.Command034(ParameterNR1);
                // Save-specific callback inside the standard GLOBal MessagePair layout.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                SendSetMessage s = new SendSetMessage(cmd, res, options);
                // Dispatch happens here, after building; if Command034 threw, this line is never
                // reached.
                SendMessage(s);
                return true;
            }
            catch (NotImplementedException)
            {
                // Set-failure notice for a save that could not be built or sent.
                NotifySetFailure(options);
                return false;
            }
        }


        /// <summary>
        /// Builds the save message with the caller's parameter but leaves dispatch to the caller.
        /// </summary>
        public virtual ISendMessage GetSetGLOBalSAVMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent cmd = Commands.Command034(ParameterNR1);
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                return new SendSetMessage(cmd, res, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the acknowledgement of a save from either route.
        /// </summary>
        protected virtual void ValidateSetGlobalSaveResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Sets the ouput current limit of the power supply, in amps.
         */
        public virtual bool SetGLOBalCURRent(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                // ParameterNRFPlus is passed to Command035 unchanged as text; units and range are
                // not checked here.
                IProgramContent cmd = Commands.Command035(ParameterNRFPlus);
                // Current-limit callback in the standard GLOBal MessagePair.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                SendSetMessage s = new SendSetMessage(cmd, res, options);
                // The limit is only sent after the message and reply handler are complete.
                SendMessage(s);
                return true;
            }
            catch (NotImplementedException)
            {
                // Reports a current-limit set that could not be built or sent.
                NotifySetFailure(options);
                return false;
            }
            
        }


        /// <summary>
        /// Builds the current-limit message without sending it.
        /// </summary>
        public virtual ISendMessage GetSetGLOBalCURRentMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                IProgramContent cmd = Commands.Command035(ParameterNRFPlus);
                // Must stay identical to the pair in SetGLOBalCURRent so both routes validate the
                // reply the same way.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                return new SendSetMessage(cmd, res, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the acknowledgement of a current-limit set.
        /// </summary>
        protected virtual void ValidateSetGlobalCurrentResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }


        /**
         * Set remote program mode to Output On or Off
         */
        public virtual bool SetGLOBalOUTPut(string ParameterBool, MessageOptions options)
        {
            try
            {
                // ParameterBool is forwarded as text to Command036; this is the GLOBal output
                // command, separate from SetOUTPutENA's Command041.
                IProgramContent cmd = Commands.Command036(ParameterBool);
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                // Built with the output callback, then sent on the next line.
                SendSetMessage s = new SendSetMessage(cmd, res, options);
                SendMessage(s);
                return true;
            }
            catch (NotImplementedException)
            {
                // Set failure for an unavailable global output command.
                NotifySetFailure(options);
                return false;
            }



        }


        /// <summary>
        /// Builds the global output message without sending it.
        /// </summary>
        public virtual ISendMessage GetSetGLOBalOUTPutMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent cmd = Commands.Command036(ParameterBool);
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                return new SendSetMessage(cmd, res, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Acknowledgement of a global output on or off set.
        /// </summary>
        protected virtual void ValidateSetGlobalOutputResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Set the output voltage of the power supply, in volts.
         */
        public virtual bool SetGLOBalVOLTage(string ParameterNRFPlus, MessageOptions options)
        {

            try
            {
                // ParameterNRFPlus goes to Command037 as text; the voltage value is not checked
                // here.
                IProgramContent cmd = Commands.Command037(ParameterNRFPlus);
                // Voltage callback in the standard GLOBal MessagePair.
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                SendSetMessage s = new SendSetMessage(cmd, res, options);
                // The voltage set is dispatched only after construction succeeds.
                SendMessage(s);
                return true;
            }
            catch (NotImplementedException)
            {
                // Set-failure notice for a voltage set that could not be built or sent.
                NotifySetFailure(options);
                return false;
            }


        }


        /// <summary>
        /// Builds the voltage message without sending it.
        /// </summary>
        public virtual ISendMessage GetSetGLOBalVOLTageMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                IProgramContent cmd = Commands.Command037(ParameterNRFPlus);
                IStatusReader res = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                return new SendSetMessage(cmd, res, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the acknowledgement of a voltage set from either route.
        /// </summary>
        protected virtual void ValidateSetGlobalVoltageResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query MEASure:CURRent?
         * The power supply's current reading, in amps.
         */
        public virtual bool QueryMEASureCURRent(MessageOptions options)
        {
            // Sends the current measurement query, parameterless Command038, at once.
            try
            {
                // The reading comes back through ValidateMeasureCurrentResponse, not through the
                // bool returned here.
                SendQueryMessage(Commands.Command038(), new ValidateReceivedMessageCallback(ValidateMeasureCurrentResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // A measurement that cannot be requested is reported as a query failure.
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the current measurement query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryMEASureCURRentMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command038(), new ValidateReceivedMessageCallback(ValidateMeasureCurrentResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Override to parse the returned current reading; the base forwards it.
        /// </summary>
        protected virtual void ValidateMeasureCurrentResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query MEASure:VOLTage?
         * The power supply's voltage reading, in volts.
         */
        public virtual bool QueryMEASureVOLTage(MessageOptions options)
        {
            // Sends the voltage measurement query, parameterless Command039, at once.
            try
            {
                // The reading arrives later through ValidateMeasureVoltageResponse.
                SendQueryMessage(Commands.Command039(), new ValidateReceivedMessageCallback(ValidateMeasureVoltageResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }

        }
        /// <summary>
        /// Builds the voltage measurement query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryMEASureVOLTageMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command039(), new ValidateReceivedMessageCallback(ValidateMeasureVoltageResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Handles the voltage reading from either query route.
        /// </summary>
        protected virtual void ValidateMeasureVoltageResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Query MEASure:POWer?
         * The power supply's power reading, in watts.
         */
        public virtual bool QueryMEASurePOWer(MessageOptions options)
        {
            // Sends the power measurement query, parameterless Command040, at once.
            try
            {
                // The reading arrives later through ValidateMeasurePowerResponse.
                SendQueryMessage(Commands.Command040(), new ValidateReceivedMessageCallback(ValidateMeasurePowerResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }
        /// <summary>
        /// Builds the power measurement query without sending it.
        /// </summary>
        public virtual ISendMessage GetQueryMEASurePOWerMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command040(), new ValidateReceivedMessageCallback(ValidateMeasurePowerResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }
        /// <summary>
        /// Handles the power reading from either query route.
        /// </summary>
        protected virtual void ValidateMeasurePowerResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }


        /**
         * Set power supply outputs on or off.
         */
        public virtual bool SetOUTPutENA(string ParameterBool, MessageOptions options)
        {
            // This uses the shared set helper with Command041, unlike SetGLOBalOUTPut, which
            // builds its message by hand with Command036.
            try
            {
                // ParameterBool reaches Command041 unchanged; the acknowledgement goes to
                // ValidateSetOutputEnableResponse.
                SendSetMessage(Commands.Command041(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetOutputEnableResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Set failure when the output enable command is unavailable.
                NotifySetFailure(options);
                return false;
            }
            
        }


        /// <summary>
        /// Builds the output enable set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutENAMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command041(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetOutputEnableResponse), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Acknowledgement of an output enable set from either route.
        /// </summary>
        protected virtual void ValidateSetOutputEnableResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }



        /**
         * Set OUTPut:ILCK output
         */
        public virtual bool SetOUTPutILC(string ParameterBool, MessageOptions options)
        {
            // Sends the interlock setting with the caller's ParameterBool through Command042.
            try
            {
                // Command042 and ValidateSetOutputInterlockResponse are shared with the builder
                // below.
                SendSetMessage(Commands.Command042(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetOutputInterlockResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                // Set-failure notice for an unavailable interlock command.
                NotifySetFailure(options);
                return false;
            }


        }


        /// <summary>
        /// Builds the interlock set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutILCMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command042(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetOutputInterlockResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the interlock set acknowledgement.
        /// </summary>
        protected virtual void ValidateSetOutputInterlockResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }
        /**
         * Set OUTPut:ENAPOLarity.
         */

        public virtual bool SetOUTPutENAPOLarity(string ParameterBool, MessageOptions options)
        {
            // Sends the enable polarity setting with the caller's ParameterBool through
            // Command043.
            try
            {
                // The acknowledgement goes to ValidateSetOutputEnablePolarityResponse, as it does
                // for the builder below.
                SendSetMessage(Commands.Command043(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetOutputEnablePolarityResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }


        }


        /// <summary>
        /// Builds the enable polarity set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutENAPOLarityMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command043(ParameterBool), new ValidateReceivedMessageCallback(ValidateSetOutputEnablePolarityResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the polarity set acknowledgement from either route.
        /// </summary>
        protected virtual void ValidateSetOutputEnablePolarityResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }



        /// <summary>
        /// Sends the power-on output setting; ParameterDSC is passed to Command044 as text.
        /// </summary>
        public virtual bool SetOUTPutPON(string ParameterDSC, MessageOptions options)
        {

            try
            {
                // Command044 and ValidateSetOutputPowerOnResponse are shared with the builder
                // below.
                SendSetMessage(Commands.Command044(ParameterDSC), new ValidateReceivedMessageCallback(ValidateSetOutputPowerOnResponse), options);

                return true;
            }
            catch (NotImplementedException)
            {
                // Set failure for an unavailable power-on command.
                NotifySetFailure(options);
                return false;
            }


        }


        /// <summary>
        /// Builds the power-on set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutPONMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command044(ParameterDSC), new ValidateReceivedMessageCallback(ValidateSetOutputPowerOnResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the power-on set acknowledgement.
        /// </summary>
        protected virtual void ValidateSetOutputPowerOnResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
          * Sets the OUTput:PROTection:CLEar 
          */
        public virtual bool SetOUTPutPROTectionCLEar(MessageOptions options)
        {
            // A parameterless set: Command045 takes no arguments, so the options are the only
            // input.
            try
            {
                // Sent through the set path, so failures are reported as set failures even though
                // no value is written.
                SendSetMessage(Commands.Command045(), new ValidateReceivedMessageCallback(ValidateSetOutputProtectionClearResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }


        }


        /// <summary>
        /// Builds the protection clear message without sending it.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutPROTectionCLEarMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command045(), new ValidateReceivedMessageCallback(ValidateSetOutputProtectionClearResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the acknowledgement of a protection clear.
        /// </summary>
        protected virtual void ValidateSetOutputProtectionClearResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Set the output:protection:folback mode.
         */
        public virtual bool SetOUTPutPROTectionFOLDback(string ParameterDSC, MessageOptions options)
        {

            // ParameterDSC selects the foldback mode and is forwarded to Command046 as text.
            try
            {
                // The mode setting and ValidateSetOutputFoldbackResponse go through the shared set
                // path.
                SendSetMessage(Commands.Command046(ParameterDSC), new ValidateReceivedMessageCallback(ValidateSetOutputFoldbackResponse), options);
                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }


        }


        /// <summary>
        /// Builds the foldback mode set without sending it.
        /// </summary>
        public virtual ISendMessage GetSetOUTPutPROTectionFOLDbackMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command046(ParameterDSC), new ValidateReceivedMessageCallback(ValidateSetOutputFoldbackResponse), options);

            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }


        }
        /// <summary>
        /// Handles the foldback mode set acknowledgement from either route.
        /// </summary>
        protected virtual void ValidateSetOutputFoldbackResponse(IValidateReceivedMessage r)
        {
            ProcessValidatedResponse(r);
        }

        /**
         * Sets the output:protection:folback delay setting of the power supply.
         */
        public virtual bool SetOUTPutPROTectionFOLDbackDELay(string ParameterNRfPlus, MessageOptions options)
        {

            // ParameterNRfPlus is forwarded to Command047 as text; the delay value is not checked
            // here.
            try
            {
                // The acknowledgement is routed to ValidateSetOutputProtectionFoldbackDelayReply
                // when the device answers.
                SendSetMessage(Commands.Command047(ParameterNRfPlus), new ValidateReceivedMessageCallback(ValidateSetOutputProtectionFoldbackDelayReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                // Set-failure notice, then false, when the foldback delay command is unavailable.
                NotifySetFailure(options);
                return false;
            }


        }
    }
}
