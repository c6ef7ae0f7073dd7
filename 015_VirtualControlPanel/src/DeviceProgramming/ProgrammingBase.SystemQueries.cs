/*
 * Exposes device queries and a few set commands as public methods on the partial ProgrammingBase
 * class. Most commands come as a pair. One method sends the command at once through
 * SendQueryMessage or SendSetMessage and returns a success flag. Its twin only builds the message
 * with BuildQueryMessage or BuildSetMessage and hands it back as an ISendMessage for the caller to
 * dispatch. Each pair takes its command object from a numbered Commands factory and attaches a
 * reply handler; each Validate...Reply method here forwards the received message to
 * ProcessValidatedResponse, and QuerySOP alone passes HandleSopQuery instead. A
 * NotImplementedException raised while building or sending becomes a NotifyQueryFailure or
 * NotifySetFailure call, and the method returns false or null rather than throwing.
 */
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace DeviceProgramming
{
    internal abstract partial class ProgrammingBase : IDCProgramming, IProgramming
    {
        #region IProgramming Members
        /// <summary>
        /// Sends the Command193 query with ValidateSystemErrorReply as its reply handler.
        /// Commands.Command193() is evaluated inside the try, so a NotImplementedException from
        /// building the command is caught as well as one from SendQueryMessage. A true result only
        /// means neither call threw that exception. Any other exception type is not caught here and
        /// reaches the caller.
        /// </summary>
        public virtual bool QuerySYSTemERRor(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command193(), ValidateSystemErrorReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                // Hands the caller's options unchanged to NotifyQueryFailure, then returns false,
                // so the caller learns of the failure without catching an exception itself.
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin of QuerySYSTemERRor, using the same Command193 and
        /// ValidateSystemErrorReply. Keep the command and handler identical in both twins, so that
        /// a message dispatched later gets the same reply handling as a direct send.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemERRorMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command193(), ValidateSystemErrorReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                // On NotImplementedException the caller gets null instead of an exception, so any
                // code that dispatches the result must check for null first.
                return null;
            }
        }

        /// <summary>
        /// Reply handler for Command193. It adds no checks of its own and forwards the message
        /// unchanged to ProcessValidatedResponse. Because it is protected virtual and both twins
        /// pass it as a method group on this instance, a subclass override is the delegate that
        /// both the send path and the build path receive.
        /// </summary>
        protected virtual void ValidateSystemErrorReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Follows the same send-and-report pattern with Command194 and
        /// ValidateSystemFirmwareReply. The query failure path is used, so a
        /// NotImplementedException leads to NotifyQueryFailure and false.
        /// </summary>
        public virtual bool QuerySYSTemFIRMware(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command194(), ValidateSystemFirmwareReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command194 query bound to ValidateSystemFirmwareReply without sending it.
        /// Returns null after NotifyQueryFailure if the factory or BuildQueryMessage throws
        /// NotImplementedException.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemFIRMwareMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command194(), ValidateSystemFirmwareReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Forwards the Command194 reply to ProcessValidatedResponse. Overriding it changes reply
        /// handling for both QuerySYSTemFIRMware and its Get twin at once.
        /// </summary>
        protected virtual void ValidateSystemFirmwareReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command195 with ValidateSystemPanelLockReply. The options object is passed both to
        /// the send and, on NotImplementedException, to NotifyQueryFailure.
        /// </summary>
        public virtual bool QuerySYSTemPANelLOCK(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command195(), ValidateSystemPanelLockReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the unsent Command195 query. The handler is ValidateSystemPanelLockReply, the
        /// same one the direct send uses.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPANelLOCKMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command195(), ValidateSystemPanelLockReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Forwards the Command195 reply unchanged. It is kept as a separate virtual so this reply
        /// can be overridden without touching the other queries.
        /// </summary>
        protected virtual void ValidateSystemPanelLockReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command196 with ValidateSystemPontimeReply. QuerySYSTemPONTIMEAC below uses
        /// Command197 and its own handler, so an override of one handler does not affect the other.
        /// </summary>
        public virtual bool QuerySYSTemPONTIME(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command196(), ValidateSystemPontimeReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the Command196 query. It returns null, not false, when a
        /// NotImplementedException is caught.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPONTIMEMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command196(), ValidateSystemPontimeReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPontimeReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command197 with ValidateSystemPontimeAcReply. It returns true unless the factory
        /// call or SendQueryMessage throws NotImplementedException.
        /// </summary>
        public virtual bool QuerySYSTemPONTIMEAC(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command197(), ValidateSystemPontimeAcReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command197 message for later dispatch, with ValidateSystemPontimeAcReply
        /// attached.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPONTIMEACMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command197(), ValidateSystemPontimeAcReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPontimeAcReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command198 with ValidateSystemPreloadReply. If Command198 throws
        /// NotImplementedException, SendQueryMessage is never reached and the method reports false.
        /// </summary>
        public virtual bool QuerySYSTemPRELoad(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command198(), ValidateSystemPreloadReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin for Command198. Callers must treat a null result as a failure that
        /// NotifyQueryFailure has already reported.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPRELoadMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command198(), ValidateSystemPreloadReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPreloadReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command200 with ValidateSystemPsokDelayMaxReply. Each method is tied to its
        /// command by number, not by position in the class: QuerySYSTemPSOKDELay below uses
        /// Command199 although it is listed after this method and its MIN counterpart.
        /// </summary>
        public virtual bool QuerySYSTemPSOKDELayMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command200(), ValidateSystemPsokDelayMaxReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command200 message. It must keep the same factory number as
        /// QuerySYSTemPSOKDELayMAX, or the two entry points would issue different commands.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPSOKDELayMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command200(), ValidateSystemPsokDelayMaxReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPsokDelayMaxReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command201 with ValidateSystemPsokDelayMinReply, using the same try and catch
        /// shape as its neighbours.
        /// </summary>
        public virtual bool QuerySYSTemPSOKDELayMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command201(), ValidateSystemPsokDelayMinReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command201 message for the caller to send, or null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPSOKDELayMINMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command201(), ValidateSystemPsokDelayMinReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPsokDelayMinReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command199 with ValidateSystemPsokDelayReply. This is the lowest-numbered command
        /// of the PSOKDELay group even though it is declared last.
        /// </summary>
        public virtual bool QuerySYSTemPSOKDELay(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command199(), ValidateSystemPsokDelayReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form for Command199. Its handler matches QuerySYSTemPSOKDELay, so both entry
        /// points process replies alike.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPSOKDELayMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command199(), ValidateSystemPsokDelayReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPsokDelayReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command202 with ValidateSystemRinReply. It is the first of four RIN queries
        /// (Command202 through Command205), and each one has its own handler.
        /// </summary>
        public virtual bool QuerySYSTemRIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command202(), ValidateSystemRinReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command202 message paired with ValidateSystemRinReply.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemRINMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command202(), ValidateSystemRinReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemRinReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command203 with ValidateSystemRinMaxReply. For example, if Commands.Command203()
        /// throws NotImplementedException, control goes straight to the catch:
        /// NotifyQueryFailure(options) runs and the method returns false.
        /// </summary>
        public virtual bool QuerySYSTemRINMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command203(), ValidateSystemRinMaxReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin of QuerySYSTemRINMAX. The same Command203 case would return null here
        /// instead of false.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemRINMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command203(), ValidateSystemRinMaxReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemRinMaxReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command204 with ValidateSystemRinMinReply.
        /// </summary>
        public virtual bool QuerySYSTemRINMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command204(), ValidateSystemRinMinReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the unsent Command204 message, or null when a NotImplementedException is caught.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemRINMINMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command204(), ValidateSystemRinMinReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemRinMinReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command205 with ValidateSystemRinStateReply, the last of the RIN group.
        /// </summary>
        public virtual bool QuerySYSTemRINSTATe(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command205(), ValidateSystemRinStateReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command205 message with the same handler that the direct send uses.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemRINSTATeMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command205(), ValidateSystemRinStateReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemRinStateReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command206 with ValidateSystemSenseReply. Like every query here, it catches only
        /// NotImplementedException.
        /// </summary>
        public virtual bool QuerySYSTemSENSe(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command206(), ValidateSystemSenseReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command206 message for later dispatch.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemSENSeMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command206(), ValidateSystemSenseReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemSenseReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command207 with ValidateSystemSlewReply.
        /// </summary>
        public virtual bool QuerySYSTemSLEW(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command207(), ValidateSystemSlewReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin for Command207, reporting failure through NotifyQueryFailure and a null
        /// result.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemSLEWMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command207(), ValidateSystemSlewReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemSlewReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command208 with ValidateSystemTemperatureReply.
        /// </summary>
        public virtual bool QuerySYSTemTEMPerature(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command208(), ValidateSystemTemperatureReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command208 message bound to ValidateSystemTemperatureReply.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemTEMPeratureMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command208(), ValidateSystemTemperatureReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemTemperatureReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command209 with ValidateSystemVersionReply. Its public name is cased SYSTEm, and
        /// callers and interface mappings must use that exact spelling.
        /// </summary>
        public virtual bool QuerySYSTEmVERSion(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command209(), ValidateSystemVersionReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command209 message. Its name uses the same SYSTEm casing as the send method.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTEmVERSionMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command209(), ValidateSystemVersionReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemVersionReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command210 with ValidateTriggerDelayReply. It starts the trigger queries,
        /// Command210 through Command213, which follow the same pattern as the system queries.
        /// </summary>
        public virtual bool QueryTRIGgerDELay(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command210(), ValidateTriggerDelayReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command210 message, or null after NotifyQueryFailure.
        /// </summary>
        public virtual ISendMessage GetQueryTRIGgerDELayMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command210(), ValidateTriggerDelayReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateTriggerDelayReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command211 with ValidateTriggerDelayMaxReply.
        /// </summary>
        public virtual bool QueryTRIGgerDELayMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command211(), ValidateTriggerDelayMaxReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form of the Command211 query.
        /// </summary>
        public virtual ISendMessage GetQueryTRIGgerDELayMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command211(), ValidateTriggerDelayMaxReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateTriggerDelayMaxReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command212 with ValidateTriggerDelayMinReply.
        /// </summary>
        public virtual bool QueryTRIGgerDELayMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command212(), ValidateTriggerDelayMinReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command212 message with its matching handler.
        /// </summary>
        public virtual ISendMessage GetQueryTRIGgerDELayMINMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command212(), ValidateTriggerDelayMinReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateTriggerDelayMinReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command213 with ValidateTriggerSourceReply.
        /// </summary>
        public virtual bool QueryTRIGgerSOURce(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command213(), ValidateTriggerSourceReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin for Command213.
        /// </summary>
        public virtual ISendMessage GetQueryTRIGgerSOURceMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command213(), ValidateTriggerSourceReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateTriggerSourceReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command214 with ValidateSystemDateReply. The numbering returns to system queries
        /// here and continues in order through Command221.
        /// </summary>
        public virtual bool QuerySYSTemDATE(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command214(), ValidateSystemDateReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command214 message for the caller to dispatch.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemDATEMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command214(), ValidateSystemDateReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemDateReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command215 with ValidateSystemParallelReply.
        /// </summary>
        public virtual bool QuerySYSTemPARallel(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command215(), ValidateSystemParallelReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command215 message. A null result means NotifyQueryFailure has already been
        /// called with these options.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPARallelMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command215(), ValidateSystemParallelReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemParallelReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command216 with ValidateSystemRangeReply.
        /// </summary>
        public virtual bool QuerySYSTemRANGe(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command216(), ValidateSystemRangeReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command216 message bound to ValidateSystemRangeReply.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemRANGeMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command216(), ValidateSystemRangeReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemRangeReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command217 with ValidateSystemPsinkReply.
        /// </summary>
        public virtual bool QuerySYSTemPSINk(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command217(), ValidateSystemPsinkReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form for Command217.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemPSINkMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command217(), ValidateSystemPsinkReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemPsinkReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command218 with ValidateSystemWatchdogReply. It is the first of four watchdog
        /// queries, Command218 through Command221.
        /// </summary>
        public virtual bool QuerySYSTemWATCHdog(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command218(), ValidateSystemWatchdogReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command218 message.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemWATCHdogMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command218(), ValidateSystemWatchdogReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemWatchdogReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command219 with ValidateSystemWatchdogTimeReply.
        /// </summary>
        public virtual bool QuerySYSTemWATCHdogTIMe(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command219(), ValidateSystemWatchdogTimeReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the Command219 message with the same handler as the send path.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemWATCHdogTIMeMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command219(), ValidateSystemWatchdogTimeReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemWatchdogTimeReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command220 with ValidateSystemWatchdogTimeMinReply. Unlike the PSOKDELay and
        /// trigger groups, MIN comes before MAX in both declaration order and command number here.
        /// </summary>
        public virtual bool QuerySYSTemWATCHdogTIMeMIN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command220(), ValidateSystemWatchdogTimeMinReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command220 message, or null on NotImplementedException.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemWATCHdogTIMeMINMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command220(), ValidateSystemWatchdogTimeMinReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemWatchdogTimeMinReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command221 with ValidateSystemWatchdogTimeMaxReply, the last of the protected
        /// virtual query handlers.
        /// </summary>
        public virtual bool QuerySYSTemWATCHdogTIMeMAX(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command221(), ValidateSystemWatchdogTimeMaxReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin for Command221.
        /// </summary>
        public virtual ISendMessage GetQuerySYSTemWATCHdogTIMeMAXMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command221(), ValidateSystemWatchdogTimeMaxReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        protected virtual void ValidateSystemWatchdogTimeMaxReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Switches to the set path: SendSetMessage replaces SendQueryMessage, and a
        /// NotImplementedException is reported through NotifySetFailure rather than
        /// NotifyQueryFailure. The command comes from Command224.
        /// </summary>
        public virtual bool SetFBDRST(MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command224(), ValidateSetFbdrstReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command224 set message unsent. A failure is reported with NotifySetFailure
        /// and a null result.
        /// </summary>
        public virtual ISendMessage GetSetFBDRSTMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command224(), ValidateSetFbdrstReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Unlike the query handlers above, this handler is private and non-virtual, so a subclass
        /// cannot replace it. Changing how this reply is handled means editing this method.
        /// </summary>
        void ValidateSetFbdrstReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends the Command225 set message with ValidateSetRepeatReply. It takes no value beyond
        /// the options.
        /// </summary>
        public virtual bool SetRepeat(MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command225(), ValidateSetRepeatReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin of SetRepeat. It uses the same Command225 and handler.
        /// </summary>
        public virtual ISendMessage GetSetRepeatMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command225(), ValidateSetRepeatReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        void ValidateSetRepeatReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// The only command here that takes a caller value. ParameterBool is a string and is passed
        /// to Command230 without any check or conversion in this method, so whatever text the
        /// caller supplies reaches the factory as is.
        /// </summary>
        public virtual bool SetSOP(string ParameterBool, MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command230(ParameterBool), ValidateSetSopReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Must pass the same ParameterBool to Command230 as SetSOP does, so that building and
        /// sending produce the same command for a given value.
        /// </summary>
        public virtual ISendMessage GetSetSOPMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command230(ParameterBool), ValidateSetSopReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        void ValidateSetSopReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends the Command227 set message with ValidateSetOvmReply. The set commands use numbers
        /// 224, 225, 230 and 227 in that declaration order.
        /// </summary>
        public virtual bool SetOVM(MessageOptions options)
        {
            try
            {
                SendSetMessage(Commands.Command227(), ValidateSetOvmReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command227 set message, or null after NotifySetFailure.
        /// </summary>
        public virtual ISendMessage GetSetOVMMessage(MessageOptions options)
        {
            try
            {
                return BuildSetMessage(Commands.Command227(), ValidateSetOvmReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        void ValidateSetOvmReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Returns to the query path with Command222 and a private, non-virtual handler. It reports
        /// failures through NotifyQueryFailure again.
        /// </summary>
        public virtual bool QuerySTT(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command222(), ValidateSttReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin for Command222.
        /// </summary>
        public virtual ISendMessage GetQuerySTTMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command222(), ValidateSttReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        void ValidateSttReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command223 with ValidateDvcReply, another private forwarder to
        /// ProcessValidatedResponse.
        /// </summary>
        public virtual bool QueryDVC(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command223(), ValidateDvcReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command223 message bound to ValidateDvcReply.
        /// </summary>
        public virtual ISendMessage GetQueryDVCMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command223(), ValidateDvcReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        void ValidateDvcReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command226 with ValidateSnReply. Its number falls between the set commands
        /// Command225 and Command227.
        /// </summary>
        public virtual bool QuerySN(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command226(), ValidateSnReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only form for Command226.
        /// </summary>
        public virtual ISendMessage GetQuerySNMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command226(), ValidateSnReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        void ValidateSnReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command228 with ValidateMdavReply.
        /// </summary>
        public virtual bool QueryMDAV(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command228(), ValidateMdavReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the Command228 message, or null when NotImplementedException is caught.
        /// </summary>
        public virtual ISendMessage GetQueryMDAVMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command228(), ValidateMdavReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        void ValidateMdavReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command229 with ValidateRevReply.
        /// </summary>
        public virtual bool QueryREV(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command229(), ValidateRevReply, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Build-only twin for Command229, using the same handler.
        /// </summary>
        public virtual ISendMessage GetQueryREVMessage(MessageOptions options)
        {
            try
            {
                return BuildQueryMessage(Commands.Command229(), ValidateRevReply, options);
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return null;
            }
        }

        void ValidateRevReply(IValidateReceivedMessage messageData)
        {
            ProcessValidatedResponse(messageData);
        }

        /// <summary>
        /// Sends Command231, which takes no parameter, unlike the Command230 used by SetSOP.
        /// Replies go to HandleSopQuery instead of a Validate...Reply forwarder, so the processing
        /// of this reply is whatever HandleSopQuery does, not a plain ProcessValidatedResponse
        /// call.
        /// </summary>
        public virtual bool QuerySOP(MessageOptions options)
        {
            try
            {
                SendQueryMessage(Commands.Command231(), HandleSopQuery, options);
                return true;
            }
            catch (System.NotImplementedException)
            {
                NotifyQueryFailure(options);
                return false;
            }
        }
        #endregion
    }
}
