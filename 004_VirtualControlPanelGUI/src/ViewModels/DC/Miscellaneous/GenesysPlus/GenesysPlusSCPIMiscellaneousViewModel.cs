/*
 * Miscellaneous panel model for an SCPI connection that polls its registers with one chained
 * message per timer tick and splits the combined answer back into per-register callbacks.
 * TimerFunction builds the query list. RoutineQueryCallBacks builds a matching list of update
 * methods under the same three feature flags and in the same order, and RoutineCallBack pairs the
 * i-th answer fragment with the i-th callback. The panel also offers a LAN reset, which
 * disconnects the device after the reset reply, and LAN ID LED on/off commands. The buttons for
 * these are shown only over USB.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using FenleVik.CrossPlatform;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.GenesysPlus
{
    class GenesysPlusSCPIMiscellaneousViewModel : FullBaseGenesysPlusMiscellaneousViewModel
    {
        #region Private fields

        /// <summary>
        /// Holds the callbacks in the order TimerFunction adds the chained queries, so answer
        /// fragments can be matched by position.
        /// </summary>
        private List<ReceivedMessageCallback> routineQueryCallBacks;
        private Visibility lANResetVisibility;
        private Visibility lEDIDVisibility;
        private ICommand lANResetCommand;
        private ICommand lEDIDOnCommand;
        private ICommand lEDIDOffCommand;
        /// <summary>
        /// Separator between the individual answers in a chained reply.
        /// </summary>
        private readonly char[] ChainingCommandSeparator = new char[] { ';' };

        #endregion Private fields

        #region Public Constructors

        public GenesysPlusSCPIMiscellaneousViewModel()
        {
            this.OnTimerElapsed = this.TimerFunction;
        }

        #endregion Public Constructors

        #region Private Properties
        
        /// <summary>
        /// Gets the the query callbacks to be reused on timer
        /// </summary>
        private List<ReceivedMessageCallback> RoutineQueryCallBacks
        {
            get
            {
                // The list stays null until all three flags are known. Once built it is never
                // rebuilt, so later flag changes do not alter it.
                if (this.routineQueryCallBacks == null && this.IsBoolActive.HasValue && this.IsWatchdogActive.HasValue && this.IsPSINKActive.HasValue)
                {
                    this.routineQueryCallBacks = new List<ReceivedMessageCallback>();
                    // Each flag adds its callbacks at the same position where TimerFunction adds
                    // the matching queries: boolean first, then watchdog state and timeout, then
                    // PSINK.
                    if (this.IsBoolActive == true)
                    {
                        this.routineQueryCallBacks.Add(this.UpdateBooleanState);
                    }

                    if (this.IsWatchdogActive == true)
                    {
                        this.routineQueryCallBacks.Add(this.UpdateWatchdogState);
                        this.routineQueryCallBacks.Add(this.UpdateWatchdogTimeout);
                    }

                    if (this.IsPSINKActive == true)
                    {
                        this.routineQueryCallBacks.Add(this.UpdatePsinkState);
                    }

                    // These seven are always added, matching the seven unconditional queries in
                    // TimerFunction.
                    this.routineQueryCallBacks.Add(this.UpdatePreloadState);
                    this.routineQueryCallBacks.Add(this.UpdateSenseMode);
                    this.routineQueryCallBacks.Add(this.UpdateDisplyState);
                    this.routineQueryCallBacks.Add(this.UpdateDisplyFlash);
                    this.routineQueryCallBacks.Add(this.UpdateAutoMode);
                    this.routineQueryCallBacks.Add(this.UpdateTemperature);
                    this.routineQueryCallBacks.Add(this.UpdateControlMode);

                }

                return this.routineQueryCallBacks;
            }
        }

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Visibility the LAN Reset button depending on the USB interface
        /// </summary>
        public Visibility LANResetVisibility
        {
            get
            {
                return this.lANResetVisibility;
            }

            set
            {
                this.lANResetVisibility = value;
                this.OnPropertyChanged(nameof(this.LANResetVisibility));
            }
        }

        /// <summary>
        /// Visibility the LEDID depending on the USB interface
        /// </summary>
        public Visibility LEDIDVisibility
        {
            get
            {
                return this.lEDIDVisibility;
            }

            set
            {
                this.lEDIDVisibility = value;
                this.OnPropertyChanged(nameof(this.LEDIDVisibility));
            }
        }

        /// <summary>
        ///  Gets the Command LEDID Off
        /// </summary>
        public ICommand LEDIDOffCommand
        {
            get
            {
                if (this.lEDIDOffCommand == null)
                {
                    this.lEDIDOffCommand = new RelayCommand(this.LEDIDOffExecute);
                }

                return this.lEDIDOffCommand;
            }
        }

        /// <summary>
        /// Function to execute LEDID off
        /// </summary>
        /// <param name="_"></param>
        private void LEDIDOffExecute(object _)
        {
            this.Programming.SetSYSTemLANIDLED(Off, this.GetInteractiveMsgOptin(this.IsSetSYSTemLANIDLEDOffAccepted));
        }
        private void IsSetSYSTemLANIDLEDOffAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (message.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Gets the Command LEDID ON
        /// </summary>
        public ICommand LEDIDOnCommand
        {
            get
            {
                if (this.lEDIDOnCommand == null)
                {
                    this.lEDIDOnCommand = new RelayCommand(this.LEDIDOnExecute);
                }

                return this.lEDIDOnCommand;
            }
        }
        
        /// <summary>
        /// Function to execute LEDID ON
        /// </summary>
        /// <param name="_"></param>
        private void LEDIDOnExecute(object _)
        {
            this.Programming.SetSYSTemLANIDLED("1", this.GetInteractiveMsgOptin(this.IsSetSYSTemLANIDLEDOnAccepted));
        }
        private void IsSetSYSTemLANIDLEDOnAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (message.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        /// <summary>
        ///  Gets the CommanLAN reset
        /// </summary>
        public ICommand LANResetCommand
        {
            get
            {
                if (this.lANResetCommand == null)
                {
                    this.lANResetCommand = new RelayCommand(this.LANResetExecute);
                }

                return this.lANResetCommand;
            }
        }

        /// <summary>
        /// LANRESay reset function
        /// </summary>
        /// <param name="_"></param>
        private async void LANResetExecute(object _)
        {
            // Nothing is sent unless the user confirms the reset.
            bool reset = await this.HasUserConfirmLANReset();
            if (reset)
            {
                this.Programming.SetSYSTemLANRESet(this.GetInteractiveMsgOptin(this.SetSYSTemLANRESetCallback));
            }
        }

        /// <summary>
        /// Call back of SetLANRESet SCPI command
        /// </summary>
        /// <param name="receivedMessage"></param>
        private void SetSYSTemLANRESetCallback(IReceivedMessage receivedMessage)
        {
            // When the reset reply arrives, the connection is removed from the multi-model view
            // and fully disconnected by the device key, whatever the reply contains.
            var eventAggregator = EventsManager.Instance.eventHanlder;
            eventAggregator.GetEvent<RemoveMainConnectionFromMultiModelEvent>().Publish(true);
            BaseCoreViewModel.FullDisconnection(((IBaseDeviceAccess)Device).Key);
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Function call for the auto read refresh timer
        /// </summary>
        /// <param name="x"></param>
        private void TimerFunction(object x)
        {
            // The tick is skipped while a previous round is pending or any flag is still unknown,
            // so the callback list can be built by the time answers come back.
            if (this.HasAllQueriesReceived && this.IsBoolActive.HasValue && this.IsWatchdogActive.HasValue && this.IsPSINKActive.HasValue)
            {
                this.HasAllQueriesReceived = false;
                // One option object, carrying RoutineCallBack, is shared by every message and by
                // the chained send.
                MessageOptions option = this.GetNonInteractiveMsgOptin(this.RoutineCallBack);
                List<ISendMessage> chaingingMessages = new List<ISendMessage>();
                if (this.IsBoolActive == true)
                {
                    chaingingMessages.Add(this.Programming.GetQuerySYSTemBOOLMessage(option));
                }

                if (this.IsWatchdogActive == true)
                {
                    chaingingMessages.Add(this.Programming.GetQuerySYSTemWATCHdogMessage(option));
                    chaingingMessages.Add(this.Programming.GetQuerySYSTemWATCHdogTIMeMessage(option));
                }

                if (this.IsPSINKActive == true)
                {
                    chaingingMessages.Add(this.Programming.GetQuerySYSTemPSINkMessage(option));
                }

                chaingingMessages.Add(this.Programming.GetQuerySYSTemPRELoadMessage(option));
                chaingingMessages.Add(this.Programming.GetQuerySYSTemSENSeMessage(option));
                chaingingMessages.Add(this.Programming.GetQueryDISPlaySTATeMessage(option));
                chaingingMessages.Add(this.Programming.GetQueryDISPlayFLAShMessage(option));
                chaingingMessages.Add(this.Programming.GetQueryOUTPutPONMessage(option));
                chaingingMessages.Add(this.Programming.GetQuerySYSTemTEMPeratureMessage(option));
                chaingingMessages.Add(this.Programming.GetQuerySYSTemREMoteMessage(option));

                // The queries go out as a single chained request, and RoutineCallBack relies on
                // the reply listing answers in this same order.
                this.Programming.SendChainingMessage(chaingingMessages, option);
            }
        }

        /// <summary>
        /// Call back for each answer to the chaining messages
        /// </summary>
        /// <param name="Answer"></param>
        private void RoutineCallBack(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage message)
                {
                    // A null answer or a reply that is not a query message is ignored.
                    string answer = message.GetAnswer();
                    if (answer != null)
                    {
                        answer = answer.Trim();
                        // Example: with only the watchdog flag true, the list holds nine queries,
                        // so fragment 0 goes to UpdateWatchdogState and fragment 8 goes to
                        // UpdateControlMode.
                        string[] splittedAnswer = answer.Split(this.ChainingCommandSeparator);

                        for (int i = 0; i < splittedAnswer.Length; i++)
                        {
                            // Each fragment is wrapped as its own query message that keeps the
                            // original validation message and acceptance flag, so the per-register
                            // handlers can treat it like a single reply.
                            ReceivedQueryMessage singleMessage = new ReceivedQueryMessage(splittedAnswer[i], (string)null, message.GetReceivedValidationMessage(), (string)null, message.IsCommandAccepted(), System.DateTime.Now, System.DateTime.Now);
                            this.RoutineQueryCallBacks[i].Invoke(singleMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initialze class function
        /// </summary>
        /// <param name="ConnectionState"></param>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);

            // The LAN reset and ID LED buttons are shown only when the shared interface setting is
            // USB; any other interface hides both.
            if (VirtualControlPanel.GUI.ViewModels.DC.Base.BaseDCViewModel.Interface == VirtualControlPanel.Products.Enums.EInterface.USB)
            {
                this.LANResetVisibility = Visibility.Visible;
                this.LEDIDVisibility = Visibility.Visible;
            }
            else
            {
                this.LEDIDVisibility = Visibility.Collapsed;
                this.LANResetVisibility = Visibility.Collapsed;
            }
        }

        #endregion Private Methods
    }
}
