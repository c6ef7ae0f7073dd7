/*
 * Polls the same five slew-rate values as the register variant, but sends them as one chained
 * message that gets one reply. RoutineCallBack splits that reply on semicolons and hands each
 * part, by position, to the matching Update method in RoutineQueryCallBacks, so that list must
 * stay in the same order as the queries in Messages. HasAllQueriesReceived is cleared when a round
 * starts and set again once the chained reply has been handled.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.SlewRate.GenesysPlus
{
    class GenesysPlusSCPISlewRateViewModel : BaseGenesysPlusSlewRateViewModel
    {
        public GenesysPlusSCPISlewRateViewModel()
        {     
            OnTimerElapsed = TimerFunction;
        }
        
        private void TimerFunction(Object state)
        {
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                // One option set, carrying the single RoutineCallBack, is shared by every message
                // in the chain and by the chain itself.
                var RoutineMessageOptions = GetNonInteractiveMsgOptin((Answer) => RoutineCallBack(Answer));

                var Messages = new List<ISendMessage>() { Programming.GetQueryVOLTageSLEWUPMessage(RoutineMessageOptions),
                                                          Programming.GetQueryVOLTageSLEWDOWNMessage(RoutineMessageOptions),
                                                          Programming.GetQueryCURRentSLEWUPMessage(RoutineMessageOptions),
                                                          Programming.GetQueryCURRentSLEWDOWNMessage(RoutineMessageOptions),
                                                          Programming.GetQuerySYSTemSLEWMessage(RoutineMessageOptions),
                                                        };

                Programming.SendChainingMessage(Messages, RoutineMessageOptions);
            }
        }
       
        /// <summary>
        /// Built once on first use. Entry i handles the i-th part of the chained reply.
        /// </summary>
        private List<ReceivedMessageCallback> routineQueryCallBacks;
        private List<ReceivedMessageCallback> RoutineQueryCallBacks
        {
            get
            {
                if (routineQueryCallBacks == null)
                {
                    routineQueryCallBacks = new List<ReceivedMessageCallback>()
                    {
                        UpdateProgVoltageSlewUp,
                        UpdateProgVoltageSlewDown,
                        UpdateProgCurrentSlewUp,
                        UpdateProgCurrentSlewDown,
                        UpdateSlewRateMode,
                    };
                }

                return routineQueryCallBacks;
            }
        }

        private readonly char[] ChainingCommandSeparator = new char[] { ';' };
        /// <summary>
        /// Each part is wrapped in a new query message that carries the original validation message
        /// and acceptance flag and is stamped with the current time. For example, a trimmed reply
        /// of "1.5;1.5;0.2;0.2;VOLT" yields five parts, and the last one reaches
        /// UpdateSlewRateMode. A null answer or a non-query message runs no callbacks, and the gate
        /// is reopened in every case.
        /// </summary>
        private void RoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryAnswer)
            {
                var AnswerString = QueryAnswer.GetAnswer();

                if (AnswerString != null)
                {
                    // Trimmed before splitting so that surrounding whitespace, such as a line
                    // ending, does not stay attached to the first or last part.
                    AnswerString = AnswerString.Trim();

                    var AnswerStringArray = AnswerString.Split(ChainingCommandSeparator);

                    for (int i = 0; i < AnswerStringArray.Length; i++)
                    {
                        var NewQueryAnswer = new ReceivedQueryMessage(AnswerStringArray[i],
                                                                          null,
                                                                          QueryAnswer.GetReceivedValidationMessage(),
                                                                          null,
                                                                          QueryAnswer.IsCommandAccepted(),
                                                                          DateTime.Now,
                                                                          DateTime.Now);

                        RoutineQueryCallBacks[i].Invoke(NewQueryAnswer);
                    }
                }
            }
            HasAllQueriesReceived = true;
        }
    }
}
