/*
 * Polls the supply by bundling six queries into one chaining message that shares a single
 * callback. RoutineCallBack splits the reply on ';', wraps each part as its own
 * ReceivedQueryMessage, and passes the parts by index to the base Update* handlers listed in
 * RoutineQueryCallBacks, whose order matches the query order. HasAllQueriesReceived lets only one
 * chained request be outstanding; the callback re-arms it whatever the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
namespace VirtualControlPanel.GUI.ViewModels.DC.ConstantPower.GenesysPlus
{
    /// <summary>
    /// Implements the <see cref="BaseGenesysPlusSCPIConstantPowerViewModel" />
    /// </summary>
    /// <seealso cref="BaseGenesysPlusSCPIConstantPowerViewModel" />
    internal class GenesysPlusSCPIConstantPowerViewModel : BaseGenesysPlusSCPIConstantPowerViewModel
    {
        /// <summary>
        /// The chaining command separator
        /// </summary>
        private readonly char[] ChainingCommandSeparator = new char[] { ';' };

        /// <summary>
        /// The routine query call backs
        /// </summary>
        private List<ReceivedMessageCallback> routineQueryCallBacks;

        /// <summary>
        /// Initializes a new instance of the <see cref="GenesysPlusSCPIConstantPowerViewModel"/> class.
        /// </summary>
        /// <param name="genesysPlusSCPIConstantPowerViewModel">The constant power chart view model.</param>
        public GenesysPlusSCPIConstantPowerViewModel(ConstantPowerChartViewModel genesysPlusSCPIConstantPowerViewModel)
            : base(genesysPlusSCPIConstantPowerViewModel)
        {
            // Hooks polling into the base timer.
            OnTimerElapsed = TimerFunction;
        }

        /// <summary>
        /// Routines the timer function.
        /// </summary>
        /// <param name="state">The timer state.</param>
        private void TimerFunction(object state)
        {
            // A tick is skipped while the previous chained reply has not been handled.
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                // The same options go to every part and to the chain, so one callback handles the
                // whole reply.
                MessageOptions messageOptions = GetNonInteractiveMsgOptin(RoutineCallBack);

                // This order must match RoutineQueryCallBacks index for index.
                var RoutineCommands = new List<ISendMessage> {
                    Programming.GetQueryVOLTageMessage(messageOptions),
                    Programming.GetQueryCURRentMessage(messageOptions),
                    Programming.GetQueryMEASureVOLTageMessage(messageOptions),
                    Programming.GetQueryMEASureCURRentMessage(messageOptions),
                    Programming.GetQueryPOWerMessage(messageOptions),
                    Programming.GetQueryPOWerSTATeMessage(messageOptions) };

                Programming.SendChainingMessage(RoutineCommands, messageOptions);
            }
        }

        /// <summary>
        /// Gets the routine call backs.
        /// </summary>
        private List<ReceivedMessageCallback> RoutineQueryCallBacks
        {
            get
            {
                // Built once on first access.
                if (routineQueryCallBacks == null)
                {
                    routineQueryCallBacks = new List<ReceivedMessageCallback>
                    {
                        UpdateProgVoltage,
                        UpdateProgCurrent,
                        UpdateMeasuredVoltage,
                        UpdateMeasuredCurrent,
                        UpdateProgConstantPowerValue,
                        UpdateConstantPowerState
                    };
                }

                return routineQueryCallBacks;
            }
        }

        /// <summary>
        /// Routines the call back.
        /// </summary>
        /// <param name="Answer">The answer.</param>
        private void RoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage Place)
                {
                    var AnswerStr = Place.GetAnswer();

                    if (AnswerStr != null)
                    {
                        // Trimming removes surrounding whitespace so the last part compares
                        // cleanly. Example: "12.0;5.00;11.98;4.99;60;1\n" splits into six parts,
                        // and "1" sets the state on.
                        AnswerStr = AnswerStr.Trim();
                        var ChainingAnswers = AnswerStr.Split(ChainingCommandSeparator);

                        // A reply with a different number of parts is dropped entirely.
                        // UpdateConstantPowerState then never runs, so polling is re-armed below.
                        if (ChainingAnswers.Length == RoutineQueryCallBacks.Count())
                        {
                            for (var i = 0; i < RoutineQueryCallBacks.Count(); i++)
                            {
                                // Each part gets the whole reply's validation message and accepted
                                // flag, with both timestamps set to now.
                                var Answers = new ReceivedQueryMessage(
                                    ChainingAnswers[i],
                                    OriginalAnswer: null,
                                    Place.GetReceivedValidationMessage(),
                                    ValidationOriginalMessage: null,
                                    Place.IsCommandAccepted(),
                                    DateTime.Now,
                                    DateTime.Now);

                                RoutineQueryCallBacks[i]?.Invoke(Answers);
                            }
                        }
                    }
                    // Runs for any query reply, even one with the wrong part count.
                    RefreshChart();
                }
            }

            // Re-armed even for a null answer, so polling resumes on the next tick.
            HasAllQueriesReceived = true;
        }
    }
}
