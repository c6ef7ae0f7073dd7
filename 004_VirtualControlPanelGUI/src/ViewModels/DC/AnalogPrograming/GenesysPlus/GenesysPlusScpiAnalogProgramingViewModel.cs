/*
 * GenesysPlus analog programming for SCPI, which polls with one chained message. The timer builds
 * eleven queries that share one non-interactive option whose callback is RoutineCallBack, and
 * sends them as a single chain. The combined answer is split on ';', and each part goes to the
 * update method at the same index in RoutineQueryCallBacks. HasAllQueriesReceived gates the timer:
 * this class clears it before sending, and later ticks send nothing until it is true again.
 */
namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.GenesysPlus
{
    #region Using \ UsingStatic Directive
    using System;
    using System.Collections.Generic;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
    using VirtualControlPanel.GUI.ViewModels.Base;
    using VirtualControlPanel.Products.Interfaces;
    #endregion
    internal class GenesysPlusSCPIAnalogProgramingViewModel : FullBaseGenesysPlusAnalogProgramingViewModel
    {
        #region Constants
        /// <summary>
        /// The separator that joins the individual answers within one chained reply.
        /// </summary>
        private readonly char[] ChainingCommandSeparator = { ';' };
        #endregion

        #region Constructors
        public GenesysPlusSCPIAnalogProgramingViewModel()
        {
            OnTimerElapsed = TimerFunction;
        }
        #endregion

        #region Timer Call Back
        private void TimerFunction(object a)
        {
            if (HasAllQueriesReceived)
            {
                // Cleared before sending, so ticks that arrive while a chain is outstanding do not
                // stack further chains.
                HasAllQueriesReceived = false;
                MessageOptions NonInteractiveMsgOption = GetNonInteractiveMsgOptin(RoutineCallBack);
                // The order of this list must match RoutineQueryCallBacks entry for entry. A query
                // added here needs its update method at the same position there.
                List<ISendMessage> ChainingMessages = new List<ISendMessage>
                {
                    Programming.GetQuerySYSTemRANGeMessage(NonInteractiveMsgOption),
                    Programming.GetQueryOUTPutRELay1Message(NonInteractiveMsgOption),
                    Programming.GetQueryOUTPutRELay2Message(NonInteractiveMsgOption),
                    Programming.GetQueryOUTPutENAMessage(NonInteractiveMsgOption),
                    Programming.GetQueryOUTPutENAPOLarityMessage(NonInteractiveMsgOption),
                    Programming.GetQueryVOLTageEXTernalMODEMessage(NonInteractiveMsgOption),
                    Programming.GetQueryCURRentEXTernalMODEMessage(NonInteractiveMsgOption),
                    Programming.GetQueryCURRentEXTernalLIMitMessage(NonInteractiveMsgOption),
                    Programming.GetQuerySTATusOPERationCONDitionMessage(NonInteractiveMsgOption),
                    Programming.GetQuerySYSTemPSOKDELayMessage(NonInteractiveMsgOption),
                    Programming.GetQueryOUTPutILCMessage(NonInteractiveMsgOption)
                };
                Programming.SendChainingMessage(ChainingMessages, NonInteractiveMsgOption);
            }
        }
        private List<ReceivedMessageCallback> routineQueryCallBacks;

        /// <summary>
        /// Built once. Entry i handles answer part i of the chained reply.
        /// </summary>
        private List<ReceivedMessageCallback> RoutineQueryCallBacks
        {
            get
            {
                return routineQueryCallBacks ?? (routineQueryCallBacks = new List<ReceivedMessageCallback>
                {
                    UpdateProgramingRange,
                    UpdateRelay1State,
                    UpdateRelay2State,
                    UpdateENAState,
                    UpdateENAPol,
                    UpdateVoltageExternalMode,
                    UpdateCurrentExternalMode,
                    UpdateCurrentExternalLimitState,
                    UpdateLOCStatus,
                    UpdateProgPSOKDelay,
                    UpdateILCState
                });
            }
        }

        private void RoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedQueryMessage QueryMsg = Answer as ReceivedQueryMessage;
                if (QueryMsg != null)
                {
                    string MultipleAnswer = QueryMsg.GetAnswer();
                    if (MultipleAnswer != null)
                    {
                        // Only the whole reply is trimmed, so each part keeps any inner spaces and
                        // may fail the exact matches in the Update methods. Example: "10;a;b"
                        // gives Answers[0] = "10", which goes to UpdateProgramingRange. More than
                        // eleven parts makes RoutineQueryCallBacks[i] throw
                        // ArgumentOutOfRangeException. Fewer parts leave the remaining callbacks
                        // uncalled.
                        MultipleAnswer = MultipleAnswer.Trim();
                        string[] Answers = MultipleAnswer.Split(ChainingCommandSeparator);
                        for (int i = 0; i < Answers.Length; i++)
                        {
                            // Each part is wrapped in a new query message that copies the chained
                            // reply's validation message and acceptance and stamps the current
                            // time twice, so the single-answer update methods can take it
                            // unchanged.
                            ReceivedQueryMessage ReceivedMessage = new ReceivedQueryMessage(Answers[i], null, QueryMsg.GetReceivedValidationMessage(), null, QueryMsg.IsCommandAccepted(), DateTime.Now, DateTime.Now);
                            RoutineQueryCallBacks[i](ReceivedMessage);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
