/*
 * Polls the protection readings as one chained SCPI query and spreads the combined answer over the
 * individual update handlers. On each timer tick, if all earlier queries have been received, six
 * query messages that share one callback are built and sent as a chain. RoutineCallBack splits the
 * reply on ';' and wraps each piece as its own query message. Each wrapped piece goes to the
 * handler at the same position in RoutineQueryCallBacks. The message list and the handler list
 * must therefore keep the same length and order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.GenesysPlus
{
    #region GenesysPlusSCPIProtectionViewModel

    /// <summary>
    /// This class provides the bindable(to View) protection interface for Genesys+ SCPI command set
    /// </summary>
    internal class GenesysPlusSCPIProtectionViewModel : FullBaseGenesysPlusProtectionViewModel
    {
        /// <summary>
        /// Separator between the answers of the chained queries in a single reply.
        /// </summary>
        readonly char[] ChainingCommandSeparator = new char[1] { ';' };
        /// <summary>
        /// Built lazily by RoutineQueryCallBacks.
        /// </summary>
        private List<ReceivedMessageCallback> routineQueryCallBacks = null;


        public GenesysPlusSCPIProtectionViewModel()
            : base()
        {
            this.OnTimerElapsed = new TimerCallBack(this.TimerFunction);
        }

        #region ICommandInterface
        /// <summary>
        /// Do routine queries
        /// </summary>
        /// <param name="a"></param>
        private void TimerFunction(object a)
        {
            //  Protection: do nothing if query is not complete
            //  If you don't protect the frequent queries, the GPIB controller can't seem to keep up.
            if (this.HasAllQueriesReceived == true)
            {
                // Cleared before sending so that ticks arriving while this chain is outstanding
                // skip the poll.
                this.HasAllQueriesReceived = false;

                // One delegate set is used for every message and for the chain send, so the
                // combined reply arrives at RoutineCallBack.
                var delegates = this.GetNonInteractiveMsgOptin(this.RoutineCallBack);
                // Position matters: the i-th query here must match the i-th handler in
                // RoutineQueryCallBacks.
                IEnumerable<ISendMessage> ISendMsgs = new List<ISendMessage>() {
                    this.Programming.GetQueryVOLTagePROTectionLEVelMessage(delegates),
                    this.Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(delegates),
                    this.Programming.GetQueryVOLTagePROTectionLOWDELayMessage(delegates),
                    this.Programming.GetQueryVOLTagePROTectionLOWSTATeMessage(delegates),
                    this.Programming.GetQueryOUTPutPROTectionFOLDbackDELayMessage(delegates),
                    this.Programming.GetQueryOUTPutPROTectionFOLDbackMessage(delegates)
                };

                this.Programming.SendChainingMessage(ISendMsgs, delegates);
            }
        }

        private IEnumerable<ReceivedMessageCallback> RoutineQueryCallBacks
        {
            get {
                if (this.routineQueryCallBacks == null) {
                    // Handler order mirrors the query order in TimerFunction.
                    this.routineQueryCallBacks = new List<ReceivedMessageCallback>() {
                        this.UpdateProgOVP,
                        this.UpdateProgUVL,
                        this.UpdateProgUVLDelay,
                        this.UpdateUVP,
                        this.UpdateProgFoldbackDelay,
                        this.UpdateProgFoldbackMode
                    };
                }
                return this.routineQueryCallBacks;
            }
        }

        private void RoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null && Answer is ReceivedQueryMessage ReceivedMessage) {
                string sAnswer = ReceivedMessage.GetAnswer();
                if (sAnswer != null) {
                    // Trim removes surrounding whitespace, such as a trailing line end, before
                    // splitting, so the last piece stays clean.
                    sAnswer = sAnswer.Trim();
                    string[] parsedResult = sAnswer.Split(this.ChainingCommandSeparator);
                    // Example: "5;1;0.1;1;0.5;0" splits into six pieces and each piece is
                    // dispatched. A reply with five pieces is dropped whole and nothing updates.
                    // Empty pieces still count, because the split keeps them.
                    if (parsedResult.Length == this.RoutineQueryCallBacks.Count()) {
                        for (int i = 0; i < parsedResult.Length; i++) {
                            // Each piece inherits the parent reply's validation message and
                            // accepted flag, so the handlers treat it like a single query answer.
                            ReceivedQueryMessage subReceivedMessage = new ReceivedQueryMessage(parsedResult[i], null,
                                                                        ReceivedMessage.GetReceivedValidationMessage(), null, ReceivedMessage.IsCommandAccepted(),
                                                                        DateTime.Now, DateTime.Now);
                            this.RoutineQueryCallBacks.ElementAt(i)(subReceivedMessage);
                        }
                    }
                }
            }
        }
        #endregion ICommandInterface
    }
    #endregion GenesysPlusSCPIProtectionViewModel
}
