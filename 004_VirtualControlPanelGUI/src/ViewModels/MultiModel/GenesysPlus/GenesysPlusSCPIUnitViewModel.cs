/*
 * Polls a Genesys Plus unit over SCPI in three groups: control readings, protection settings and
 * analog-programming settings, one group per tab timer callback. Each group is sent as one chained
 * message of several queries, and its message option carries a routine callback that receives the
 * device's combined reply. That reply is trimmed, split on ';' and passed to InvokeCallbacks,
 * which pairs the n-th answer with the n-th update method of a list built on first use. The query
 * order in each *Commands method must therefore match the order of its callback list. If the
 * number of answers differs from the number of callbacks, nothing is updated for that reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Services.AutoCompleteWords;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.GenesysPlus
{
    internal class GenesysPlusSCPIUnitViewModel : FullBaseGenesysPlusUnitViewModel
    {
        public GenesysPlusSCPIUnitViewModel(CrossPlatform.Models.DeviceTable.IDevicePropModel DevicePropertiesExtended) : base(DevicePropertiesExtended)
        {
        }

        /// <summary>
        /// Separator between answers in a chained reply, e.g. "a;b" yields two answers.
        /// </summary>
        private readonly char[] ChainingCommandSeparator = new char[] { ';' };

        private IEnumerable<ReceivedMessageCallback> protectionRoutineQueryCallBacks;
        /// <summary>
        /// Built once on first use; its six entries follow the order of the six queries in
        /// ProtectionCommands, from the low-voltage level query to the voltage protection level
        /// query.
        /// </summary>
        private IEnumerable<ReceivedMessageCallback> ProtectionRoutineQueryCallBacks
        {
            get
            {
                if (protectionRoutineQueryCallBacks == null)
                {
                    protectionRoutineQueryCallBacks = new List<ReceivedMessageCallback>()
                    {
                        new ReceivedMessageCallback(UpdateProgUVL),
                        new ReceivedMessageCallback(UpdateProgUVLDelay),
                        new ReceivedMessageCallback(UpdateUVP),
                        new ReceivedMessageCallback(UpdateProgFoldbackDelay),
                        new ReceivedMessageCallback(UpdateProgFoldbackMode),
                        new ReceivedMessageCallback(UpdateProgOVP),
                    };
                }
                return protectionRoutineQueryCallBacks;
            }
        }
        /// <summary>
        /// Ignores null replies, non-query messages and null answers. A trimmed reply with six
        /// ';'-separated parts reaches UpdateProgUVL through UpdateProgOVP in turn; with five or
        /// seven parts, none are called.
        /// </summary>
        private void ProtectionRoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string Answers = msg.GetAnswer();
                    if (Answers != null)
                    {
                        Answers = Answers.Trim();
                        var ReceivedAnswers = Answers.Split(ChainingCommandSeparator);
                        InvokeCallbacks(ReceivedAnswers, ProtectionRoutineQueryCallBacks, msg.IsCommandAccepted(), msg.GetReceivedValidationMessage());

                    }
                }
            }
        }

        private IEnumerable<ReceivedMessageCallback> analogProgrammingRoutineQueryCallBacks;
        /// <summary>
        /// Eleven callbacks, in the same order as the eleven queries in AnalogProgrammingCommands;
        /// e.g. the fourth answer (output ENA) goes to UpdateENAState.
        /// </summary>
        private IEnumerable<ReceivedMessageCallback> AnalogProgrammingRoutineQueryCallBacks
        {
            get
            {
                if (analogProgrammingRoutineQueryCallBacks == null)
                {
                    analogProgrammingRoutineQueryCallBacks = new List<ReceivedMessageCallback>()
                    {
                        new ReceivedMessageCallback(UpdateProgramingRange),
                        new ReceivedMessageCallback(UpdateRelay1State),
                        new ReceivedMessageCallback(UpdateRelay2State),
                        new ReceivedMessageCallback(UpdateENAState),
                        new ReceivedMessageCallback(UpdateENAPol),

                        new ReceivedMessageCallback(UpdateVoltageExternalMode),
                        new ReceivedMessageCallback(UpdateCurrentExternalMode),
                        new ReceivedMessageCallback(UpdateCurrentExternalLimitState),
                        new ReceivedMessageCallback(UpdateLOCStatus),
                        new ReceivedMessageCallback(UpdateProgPSOKDelay),

                        new ReceivedMessageCallback(UpdateILCState),
                    };
                }
                return analogProgrammingRoutineQueryCallBacks;
            }
        }
        /// <summary>
        /// Same unpacking as ProtectionRoutineCallBack, but eleven answers are expected.
        /// </summary>
        private void AnalogProgrammingRoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string Answers = msg.GetAnswer();
                    if (Answers != null)
                    {
                        Answers = Answers.Trim();
                        var ReceivedAnswers = Answers.Split(ChainingCommandSeparator);
                        InvokeCallbacks(ReceivedAnswers, AnalogProgrammingRoutineQueryCallBacks, msg.IsCommandAccepted(), msg.GetReceivedValidationMessage());
                    }
                }
            }
        }

        private IEnumerable<ReceivedMessageCallback> controlRoutineQueryCallBacks;
        /// <summary>
        /// Nine callbacks matching the nine queries in ControlCommands, starting with the
        /// questionable-condition status that feeds UpdateFaultRegister.
        /// </summary>
        private IEnumerable<ReceivedMessageCallback> ControlRoutineQueryCallBacks
        {
            get
            {
                if (controlRoutineQueryCallBacks == null)
                {
                    controlRoutineQueryCallBacks = new List<ReceivedMessageCallback>()
                    {
                        new ReceivedMessageCallback(UpdateFaultRegister),
                        new ReceivedMessageCallback(UpdateMeasuredVoltage),
                        new ReceivedMessageCallback(UpdateMeasuredCurrent),
                        new ReceivedMessageCallback(UpdateProgVoltage),
                        new ReceivedMessageCallback(UpdateProgCurrent),
                        new ReceivedMessageCallback(UpdateProgPower),
                        new ReceivedMessageCallback(UpdateMeasuredPower),
                        new ReceivedMessageCallback(UpdateOutputMode),
                        new ReceivedMessageCallback(UpdateOutputState),
                    };
                }
                return controlRoutineQueryCallBacks;
            }
        }
        /// <summary>
        /// Same unpacking as the other routine callbacks, with nine answers expected.
        /// </summary>
        private void ControlRoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string Answers = msg.GetAnswer();
                    if (Answers != null)
                    {
                        Answers = Answers.Trim();
                        var ReceivedAnswers = Answers.Split(ChainingCommandSeparator);
                        InvokeCallbacks(ReceivedAnswers, ControlRoutineQueryCallBacks, msg.IsCommandAccepted(), msg.GetReceivedValidationMessage());
                    }
                }
            }
        }


        /// <summary>
        /// Matches answers to callbacks purely by position. Only the reply as a whole was trimmed,
        /// so each piece keeps any inner spaces. Each answer is rewrapped in its own
        /// ReceivedQueryMessage that carries the shared accepted flag and validation message and
        /// the current time for both timestamps. Each update method therefore reads one value, as
        /// if from a single query.
        /// </summary>
        private void InvokeCallbacks(IEnumerable<string> Answers, IEnumerable<ReceivedMessageCallback> callbacks, bool IsCommandAccepted, string ValidationMessage)
        {
            // A count mismatch drops the whole reply rather than risk passing an answer to the
            // wrong update method.
            if (Answers.Count() == callbacks.Count())
            {
                for (int i = 0; i < Answers.Count(); i++)
                {
                    IReceivedMessage msg = new ReceivedQueryMessage(Answers.ElementAt(i), null, ValidationMessage, null, IsCommandAccepted, DateTime.Now, DateTime.Now);
                    callbacks.ElementAt(i).Invoke(msg);
                }
            }
        }

        #region Update every timer tick Methods
        /// <summary>
        /// The first tab polls control values, the second protection settings and the third
        /// analog-programming settings.
        /// </summary>
        protected override IEnumerable<ISendMessage> FirstTabTimerCallback()
        {
            return ControlCommands();
        }

        protected override IEnumerable<ISendMessage> SecondTabTimerCallback()
        {
            return ProtectionCommands();
        }

        protected override IEnumerable<ISendMessage> ThirdTabTimerCallback()
        {
            return AnalogProgrammingCommands();
        }

        private IEnumerable<ISendMessage> AnalogProgrammingCommands()
        {
            // The option carries AnalogProgrammingRoutineCallBack, so the combined reply for the
            // chained message is routed there.
            var msgOption = GetNonInteractiveMsgOptin(AnalogProgrammingRoutineCallBack);

            var mublist = new List<ISendMessage>()
            {
                Programming.GetQuerySYSTemRANGeMessage(msgOption),
                Programming.GetQueryOUTPutRELay1Message(null),
                Programming.GetQueryOUTPutRELay2Message(msgOption),
                Programming.GetQueryOUTPutENAMessage(msgOption),
                Programming.GetQueryOUTPutENAPOLarityMessage(msgOption),
                Programming.GetQueryVOLTageEXTernalMODEMessage(msgOption),
                Programming.GetQueryCURRentEXTernalMODEMessage(msgOption),
                Programming.GetQueryCURRentEXTernalLIMitMessage(msgOption),
                Programming.GetQuerySTATusOPERationCONDitionMessage(msgOption),
                Programming.GetQuerySYSTemPSOKDELayMessage(msgOption),
                Programming.GetQueryOUTPutILCMessage(msgOption),
            };
            // The individual queries are wrapped into one chained message; the returned list holds
            // only that message.
            return new List<ISendMessage>() { Programming.GetSendChainingMessage(mublist, msgOption) };
        }

        private IEnumerable<ISendMessage> ProtectionCommands()
        {
            // Replies to this chain are routed to ProtectionRoutineCallBack, which expects six
            // answers in this query order.
            var msgOption = GetNonInteractiveMsgOptin(ProtectionRoutineCallBack);

            var mublist = new List<ISendMessage>()
            {
                Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(msgOption),
                Programming.GetQueryVOLTagePROTectionLOWDELayMessage(msgOption),
                Programming.GetQueryVOLTagePROTectionLOWSTATeMessage(msgOption),
                Programming.GetQueryOUTPutPROTectionFOLDbackDELayMessage(msgOption),
                Programming.GetQueryOUTPutPROTectionFOLDbackMessage(msgOption),
                Programming.GetQueryVOLTagePROTectionLEVelMessage(msgOption),
            };
            return new List<ISendMessage>() { Programming.GetSendChainingMessage(mublist, msgOption) };
        }

        private IEnumerable<ISendMessage> ControlCommands()
        {
            // Replies to this chain are routed to ControlRoutineCallBack, which expects nine
            // answers in this query order.
            var msgOption = GetNonInteractiveMsgOptin(ControlRoutineCallBack);
            
            var mublist = new List<ISendMessage>()
            {
                Programming.GetQuerySTATusQUEStionableCONDitionMessage(msgOption),
                Programming.GetQueryMEASureVOLTageMessage(msgOption),
                Programming.GetQueryMEASureCURRentMessage(msgOption),
                Programming.GetQueryVOLTageMessage(msgOption),
                Programming.GetQueryCURRentMessage(msgOption),
                Programming.GetQueryPOWerMessage(msgOption),
                Programming.GetQueryMEASurePOWerMessage(msgOption),
                Programming.GetQueryOUTPutMODEMessage(msgOption),
                Programming.GetQueryOUTPutMessage(msgOption),
            };
            // As with the other groups, a single chained message is returned, so adding or
            // reordering a query here needs the same change in ControlRoutineQueryCallBacks.
            return new List<ISendMessage>() { Programming.GetSendChainingMessage(mublist, msgOption) };
        }
        #endregion
    }
}
