/*
 * Polls the device over SCPI by chaining the five queries into one message on each timer tick,
 * then splitting the single reply on ';' into one answer per query. Each part is wrapped in its
 * own ReceivedQueryMessage and passed to the base update method at the same index, so the callback
 * list and the query list must stay in the same order. HasAllQueriesReceived stops a new round
 * from starting until the chained reply is handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.InternalResistance.GenesysPlus
{
    internal class GenesysPlusSCPIInternalResistanceViewModel : BaseGenesysPlusInternalResistanceViewModel
    {
        public GenesysPlusSCPIInternalResistanceViewModel(InternalResistanceChartViewModel internalResistanceChartViewModel) : base(internalResistanceChartViewModel)
        {
            OnTimerElapsed = TimerFunction;
        }

        private readonly char[] ChainingCommandSeparator = { ';' };

        /// <summary>
        /// Built on first use, in the same order as the queries in TimerFunction: voltage, current,
        /// measured current, resistance, state.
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
                        UpdateProgVoltage,
                        UpdateProgCurrent,
                        UpdateMeasuredCurrent,
                        UpdateProgInternalResistanceValue,
                        UpdateInternalResistanceState,
                    };
                }
                return routineQueryCallBacks;
            }
        }

        private void TimerFunction(object a)
        {
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                // One options object carrying RoutineCallBack is shared by every query and by the
                // chained send, so RoutineCallBack handles the chained reply.
                MessageOptions Options = GetNonInteractiveMsgOptin(RoutineCallBack);

                List<ISendMessage> SupportedCommands = new List<ISendMessage>
                {
                    Programming.GetQueryVOLTageMessage(Options),
                    Programming.GetQueryCURRentMessage(Options),
                    Programming.GetQueryMEASureCURRentMessage(Options),
                    Programming.GetQuerySYSTemRINMessage(Options),
                    Programming.GetQuerySYSTemRINSTATeMessage(Options),
                };

                // Send all message in 1 chaining messages.
                Programming.SendChainingMessage(SupportedCommands, Options);
            }
        }

        /// <summary>
        /// Reopens the gate at the end, whether or not the reply was usable.
        /// </summary>
        private void RoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage ReceivedChainingQueryMessageAnswer)
                {
                    string answer = ReceivedChainingQueryMessageAnswer.GetAnswer();
                    if (answer != null)
                    {
                        // Trim SCPI return values. 
                        answer = answer.Trim();

                        // Separate the chained answers
                        string[] ValuesSeparated = answer.Split(ChainingCommandSeparator);

                        // Runs once for each callback. If the reply has fewer than five parts,
                        // no callback is run and the gate is still reopened below.
                        for (int i = 0; i < RoutineQueryCallBacks.Count() && ValuesSeparated.Length >= RoutineQueryCallBacks.Count(); i++)
                        {
                            // Example: "12.5;3.2;1.05;0.1;1" passes "12.5" to UpdateProgVoltage
                            // and so on, up to "1" for UpdateInternalResistanceState; any parts
                            // beyond the fifth are ignored. Each part carries the chained reply's
                            // validation message and acceptance flag.
                            ReceivedQueryMessage ReceivedQueryMessageAnswer = new ReceivedQueryMessage(ValuesSeparated[i],
                                null, ReceivedChainingQueryMessageAnswer.GetReceivedValidationMessage(), null, ReceivedChainingQueryMessageAnswer.IsCommandAccepted(), DateTime.Now, DateTime.Now);
                            RoutineQueryCallBacks[i](ReceivedQueryMessageAnswer);
                        }
                    }
                }
            }

            HasAllQueriesReceived = true;
        }
    }
}
