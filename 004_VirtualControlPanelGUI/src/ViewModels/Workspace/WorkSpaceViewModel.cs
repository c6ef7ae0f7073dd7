/*
 * Runs the device workspace. Connection changes arrive on the event aggregator, and each one swaps
 * the tab set between offline and device mode, rebuilds the dynamic container, and restarts the
 * three DC samplers and the output-state polling. TimerFunction is installed as the base class's
 * OnTimerElapsed callback. The State flag keeps one background output query in flight at a time,
 * and two timestamps stop a background answer from overwriting a state the user has just set.
 * LoadingDelay drives the blurred progress overlay on the dispatcher. InitializeViewModel must run
 * before any events are handled, since it subscribes to them and hooks the main window's Closing
 * event.
 */
using Prism.Events;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Services.DeviceFunctionality;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.Bootstrap;
using VirtualControlPanel.GUI.Enums;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;
using System.Windows;
using static VirtualControlPanel.GUI.ViewModels.Base.ConstantBaseViewModel;
using System.Threading;
using VirtualControlPanel.CrossPlatform.Services.Samplers;

namespace VirtualControlPanel.GUI.ViewModels.Workspace
{
    /// <summary>
    /// Device, On, Off, the message-option builders and SynchronizationWithQueries are used
    /// unqualified here and come from the ConstantBaseViewModel base.
    /// </summary>
    class WorkSpaceViewModel : ConstantBaseViewModel
    {
        #region Clases variables

        /// <summary>
        /// Titles that LoadingDelay writes into ConnectionTitle, one per EBackgroundStatus case.
        /// ExitingTerminalMessage is the title for the ExitingTerminal status.
        /// </summary>
        private const string ClearingTableMessage = "Clearing Table";
        private const string ConnectionMessage = "Connecting";
        private const string UpdateMultiModelMessage = "Updating Multi-Model";
        private const string ExitingTerminalMessage = "Verifies Connection";
        private const string DisconnectionMessage = "Disconnecting";
        private const string ReconnectionMessage = "Trying to reconnect";
        private const string AddingDeviceMessage = "Adding Device";
        private const string AbortReconnectionMessage = "Abort Reconnection";
        private const string RefreshingDevicesTableTitle = "Refreshing Devices Table";
        private const string InitializingMMTitle = "Initializing Multi-Model";
        private const string SwitchingDevicesTitle = "Switching";
        private const string ChangeLanguageTitle = "Changing Language to SCPI";

        /// <summary>
        /// True from the moment the user toggles the output until the set, or its read-back,
        /// completes. While it is true, UpdateOutputState drops background answers, and the toggle
        /// stays disabled.
        /// </summary>
        private bool IsChangeOutputStateCommandSent = false;
        /// <summary>
        /// Stamped when a user set is accepted. A background answer is applied only if its query
        /// was sent later. For example, a background query sent at t=9.9s whose answer arrives at
        /// t=10.1s is dropped if the user's set was accepted at t=10.0s, because 9.9 is not greater
        /// than 10.0.
        /// </summary>
        private DateTime DateTimeFromUI;
        private DateTime DateTimeFromBackground;
        /// <summary>
        /// The last IsConnected value handled by FireOnConnectionChanged. It is used to detect
        /// connect and disconnect transitions, and it gates restarting queries and re-enabling
        /// Disconnect.
        /// </summary>
        private bool ConnectionState = false;
        /// <summary>
        /// Poll gate of the output-state timer: set on connection and by each answer, cleared when
        /// TimerFunction sends a query.
        /// </summary>
        private bool State;
        /// <summary>
        /// Set once the user confirms quitting. The close sequence then runs its teardown and calls
        /// Application.Current.Shutdown.
        /// </summary>
        private bool ShutDown = false;
        /// <summary>
        /// Resolved on a separate thread in InitializeClass, so it may still be unset for a short
        /// time after initialization returns.
        /// </summary>
        private IMainWindow metroWindow;
        private IAppPreferenceXml appSetting;
        /// <summary>
        /// Replaced on every StartBackgroundQueries call and null until the first start, which is
        /// why StopPolling checks each one.
        /// </summary>
        private BaseSampler isAliveSampler;
        private BaseSampler faultSampler;
        private BaseSampler automaticSampler;
        #endregion

        #region Contructors

        public WorkSpaceViewModel(IAppPreferenceXml appSetting)
        {
            // Wires the output-state poll into the base class's timer callback before any
            // connection event can arm State.
            OnTimerElapsed = TimerFunction;
            this.appSetting = appSetting;

            var resolve = BootstrapCore.ContainerManager.Resolve<IDeviceFunctionality>();
            this.FunctionalityManager = resolve;

            // A static event, so an overlay request raised by any sub-window toggles this
            // workspace's overlay.
            SubWindowBaseViewModel.OverlayBackgroundEvent += SubWindowBaseViewModel_OverlayBackgroundEvent;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Resolved once in the constructor. It is the single object that switches between offline
        /// tabs and device tabs.
        /// </summary>
        public IDeviceFunctionality FunctionalityManager { get; private set; }
        private bool disconnectEnable = false;
        public bool DisconnectEnable
        {
            get { return disconnectEnable; }
            set
            {
                disconnectEnable = value;
                OnPropertyChanged(nameof(DisconnectEnable));
            }
        }
        private Visibility progressBarViewVisibility;
        public Visibility ProgressBarViewVisibility
        {
            get { return progressBarViewVisibility; }
            set
            {
                progressBarViewVisibility = value;
                OnPropertyChanged(nameof(ProgressBarViewVisibility));
            }
        }

        private int blurScreen;
        public int BlurScreen
        {
            get { return blurScreen; }
            set
            {
                blurScreen = value;
                OnPropertyChanged(nameof(BlurScreen));
            }
        }
        private bool workspaceIsEnabled;
        public bool WorkspaceIsEnabled
        {
            get { return workspaceIsEnabled; }
            set
            {
                workspaceIsEnabled = value;
                OnPropertyChanged(nameof(WorkspaceIsEnabled));
            }
        }

        private string connectionTitle;
        public string ConnectionTitle
        {
            get { return connectionTitle; }
            set
            {
                connectionTitle = (value);
                OnPropertyChanged(nameof(ConnectionTitle));
            }
        }

        private bool reconnectionEnabled;
        public bool ReconnectionEnabled
        {
            get { return reconnectionEnabled; }
            set
            {
                reconnectionEnabled = value;
                OnPropertyChanged(nameof(ReconnectionEnabled));
            }
        }

        private Visibility reconnectionVisibility;
        public Visibility ReconnectionVisibility
        {
            get { return reconnectionVisibility; }
            set
            {
                reconnectionVisibility = value;
                OnPropertyChanged(nameof(ReconnectionVisibility));
            }
        }
        private Visibility overlayVisibility;
        public Visibility OverlayVisibility
        {
            get { return overlayVisibility; }
            set
            {
                overlayVisibility = value;
                OnPropertyChanged(nameof(OverlayVisibility));
            }
        }

        private bool output;
        public bool Output
        {
            get { return output; }
            set
            {
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        private bool outputEnable;
        public bool OutputEnable
        {
            get { return outputEnable; }
            set
            {
                outputEnable = value;
                OnPropertyChanged(nameof(OutputEnable));
            }
        }

        private Visibility outputStateVisibility;
        public Visibility OutputStateVisibility
        {
            get { return outputStateVisibility; }
            set
            {
                outputStateVisibility = value;
                OnPropertyChanged(nameof(OutputStateVisibility));
            }
        }




        #region Commands

        private System.Windows.Input.ICommand disconnectCommand;
        public System.Windows.Input.ICommand DisconnectCommand
        {
            get
            {
                if (disconnectCommand == null)
                    disconnectCommand = new RelayCommand(this.DisconnectExecute);

                return disconnectCommand;
            }
        }
        /// <summary>
        /// Disconnects the device the base class currently holds, identified by its key.
        /// </summary>
        private void DisconnectExecute(object a)
        {
            var key = this.Device.Key;
            FullDisconnection(key);
        }


        private System.Windows.Input.ICommand writeConnectionStatusCommand;
        public System.Windows.Input.ICommand WriteConnectionStatusCommand
        {
            get
            {
                if (writeConnectionStatusCommand == null)
                    writeConnectionStatusCommand = new RelayCommand(this.WriteConnectionStatusExecute);

                return writeConnectionStatusCommand;
            }
        }
        /// <summary>
        /// Writes a snapshot of the access layer's connection status to the GUI log file. Nothing
        /// is shown in the UI.
        /// </summary>
        private void WriteConnectionStatusExecute(object a)
        {
            string log = AccessHelper.GetConnectionStatus();
            GUILogger.LogToFile(log);
        }



        private System.Windows.Input.ICommand stopReconnectionCommand;
        public System.Windows.Input.ICommand StopReconnectionCommand
        {
            get
            {
                if (stopReconnectionCommand == null)
                    stopReconnectionCommand = new RelayCommand(this.StopReconnectionExecute);

                return stopReconnectionCommand;
            }
        }
        /// <summary>
        /// The overlay switches to AbortReconnect before the cancel request is published. That
        /// leaves the stop button visible but disabled, so it can't be pressed twice. The published
        /// payload is false.
        /// </summary>
        private void StopReconnectionExecute(object a)
        {
            LoadingDelay(EBackgroundStatus.AbortReconnect);
            var cancel = false;
            EventsManager.Instance.eventHanlder.GetEvent<CancelReconnectEvent>().Publish(cancel);
        }


        private System.Windows.Input.ICommand outputStateChangedCommand;
        public System.Windows.Input.ICommand OutputStateChangedCommand
        {
            get
            {
                if (outputStateChangedCommand == null)
                    outputStateChangedCommand = new RelayCommand(this.OutputStateChangedExecute);

                return outputStateChangedCommand;
            }
        }
        /// <summary>
        /// The toggle is disabled and the flag is raised before the command is sent. This blocks a
        /// double send and stops background answers from flipping the switch mid-command. The
        /// command is the opposite of the current Output: when Output is true, Off is sent.
        /// </summary>
        private void OutputStateChangedExecute(object a)
        {
            OutputEnable = false;
            IsChangeOutputStateCommandSent = true;
            MessageOptions msgOption = GetInteractiveMsgOptin(IsSetOUTPutAccepted);
            if (!Output)
            {
                Device.Programming.SetOUTPut(On, msgOption);
            }
            else
            {
                Device.Programming.SetOUTPut(Off, msgOption);
            }
        }
        /// <summary>
        /// When the command is accepted, the real state is read back rather than assumed. When it
        /// is rejected, the toggle is re-enabled right away. A null or non-set answer also
        /// re-enables the toggle and lets background updates resume.
        /// </summary>
        private void IsSetOUTPutAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage msg = Answer as ReceivedSetMessage;
                if (msg != null)
                {
                    if (msg.IsCommandAccepted())
                    {
                        // Stamped before the read-back is sent, so any background query sent
                        // before this moment is discarded when its answer arrives.
                        DateTimeFromUI = DateTime.Now;
                        this.Device.Programming.QueryOUTPut(this.GetInteractiveMsgOptin(UpdateOutputStateCallbackFromUI));
                        // Returning skips the re-enable below. UpdateOutputStateCallbackFromUI
                        // re-enables the toggle once the read-back answers.
                        return;
                    }
                    else
                    {
                        OutputEnable = true;
                        IsChangeOutputStateCommandSent = false;
                    }
                }
            }
            OutputEnable = true;
            IsChangeOutputStateCommandSent = false;
        }

        /// <summary>
        /// Clearing State before sending means later ticks do nothing until UpdateOutputState sets
        /// it again, so ticks never stack up output queries. The send time is recorded first, for
        /// the freshness check in UpdateOutputState.
        /// </summary>
        private void TimerFunction(object s)
        {
            if (State)
            {
                DateTimeFromBackground = DateTime.Now;
                State = false;
                this.Device.Programming.QueryOUTPut(this.GetNonInteractiveMsgOptin(UpdateOutputState));
            }
        }

        private void UpdateOutputState(IReceivedMessage Answer)
        {
            // Both conditions must hold: no user command is pending, and this query was sent after
            // the last accepted user set. Otherwise the answer is discarded.
            if (!IsChangeOutputStateCommandSent && DateTimeFromBackground > DateTimeFromUI)
            {
                ReceivedQueryMessage msg = Answer as ReceivedQueryMessage;
                if (msg != null)
                {
                    if (msg.IsCommandAccepted())
                    {
                        string state = msg.GetAnswer();
                        if (state != null)
                        {
                            // The answer is lower-cased before it is compared, so On and Off match
                            // only if they are lower-case. Numeric "1" and "0" are also accepted.
                            // Any other text leaves Output unchanged.
                            state = state.ToLower();
                            if (state == On || state == "1")
                            {
                                Output = true;
                            }
                            else if (state == Off || state == "0")
                            {
                                Output = false;
                            }
                        }
                    }
                }
            }
            // Reset on every path, including a discarded or non-query answer, so the next timer
            // tick can poll again.
            State = true;
        }
        /// <summary>
        /// Applies the read-back that follows an accepted user set without the timestamp check. It
        /// then re-enables the toggle and clears the pending flag, which lets background answers
        /// through again.
        /// </summary>
        private void UpdateOutputStateCallbackFromUI(IReceivedMessage Answer)
        {
            ReceivedQueryMessage msg = Answer as ReceivedQueryMessage;
            if (msg != null)
            {
                if (msg.IsCommandAccepted())
                {
                    string state = msg.GetAnswer();
                    if (state != null)
                    {
                        state = state.ToLower();
                        if (state == On || state == "1")
                        {
                            Output = true;
                        }
                        else if (state == Off || state == "0")
                        {
                            Output = false;
                        }
                    }
                }
            }
            OutputEnable = true;
            IsChangeOutputStateCommandSent = false;
        }


        #endregion

        #endregion

        #region Private functions

        /// <summary>
        /// Shows the dimming overlay while a sub-window requests it, and collapses it otherwise.
        /// </summary>
        private void SubWindowBaseViewModel_OverlayBackgroundEvent(object sender, OverlayBackgroundEvent e)
        {
            if (e.Overlay)
            {
                OverlayVisibility = Visibility.Visible;
            }
            else
            {
                OverlayVisibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// The first pass cancels the close and asks the user. e.Cancel has to be set before the
        /// await, because the window reads it as soon as this async void handler yields. If the
        /// user answers No, the window stays open and ShutDown stays false.
        /// </summary>
        private async void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Respects a cancel already set by another Closing handler.
            if (e.Cancel) return;

            e.Cancel = !ShutDown;
            if (!e.Cancel)
            {
                return;
            }

            ShutDown = await NotifyDialogMessageCustom(UserDialogMessages.QuitAppMessage, UserDialogMessages.QuitAppMakeDecision, UserDialogMessages.Yes, UserDialogMessages.No);

            if (ShutDown)
            {
                // Teardown order: stop queries and go offline, announce shutdown, force-disconnect
                // every device, and only then end the application.
                InitializeFunctionality(false, false, false);
                PublishShutDown(true);
                AccessHelper.ForcedAllDisconnection();
                Application.Current.Shutdown();
            }
        }
        /// <summary>
        /// Goes offline and clears the dynamic container before showing the error. The published
        /// FatalErrorEvent carries an empty string, and the message is displayed here.
        /// </summary>
        private void FireOnFatalErrorEventToMain(string message)
        {
            PublishFatalErrorEvent(string.Empty);
            InitializeFunctionality(false, false, false);
            BootstrapCore.ContainerManager.InitializeDynamic(null);
            NotifyErrorMessage(message);
        }
        /// <summary>
        /// False stops the samplers at once. True restarts them only while connected. The request
        /// is forwarded as a StopQueriesEvent in either case.
        /// </summary>
        private void FireOnAskStopQueriesEvent(bool QueryAllowed)
        {
            if (!QueryAllowed)
            {
                StopBackgroundQueries();
            }
            else if (QueryAllowed && ConnectionState)
            {
                StartBackgroundQueries();
            }
            PublishStopQueries(QueryAllowed);
        }
        
        /// <summary>
        /// Stops any running samplers first, so a repeated start never leaves two sets polling.
        /// Only DC sources are handled. Any other power source throws before ShowOutput(true), so
        /// the output toggle stays hidden.
        /// </summary>
        private void StartBackgroundQueries()
        {
            StopBackgroundQueries();
            if (this.GetPowerSourceType() == EPowerSource.DC)
            {
                IDCProgramming dcpg = this.Device.Programming as IDCProgramming;
                var familty = this.Device.Product.GetSeries();

                // Three independent samplers start polling: a liveness check, fault polling for
                // the product series, and automatic sampling configured from the app preferences.
                this.isAliveSampler = new IsAliveDCSampler(dcpg);
                this.isAliveSampler.StartPolling();

                this.faultSampler = new FaultDCSampler(dcpg, familty);
                this.faultSampler.StartPolling();

                this.automaticSampler = new AutomaticDCSampler(dcpg, this.appSetting);
                this.automaticSampler.StartPolling();
            }
            else
            {
                throw new NotImplementedException();
            }
            // Shows and enables the output toggle, and passes true to the base class's
            // SynchronizationWithQueries.
            ShowOutput(true);
        }
        /// <summary>
        /// Stops the samplers and hides and disables the output toggle, passing false to
        /// SynchronizationWithQueries.
        /// </summary>
        private void StopBackgroundQueries()
        {
            StopPolling();
            ShowOutput(false);
        }
        private void StopPolling()
        {
            if (this.isAliveSampler != null)
            {
                this.isAliveSampler.StopPolling();
            }
            if (this.faultSampler != null)
            {
                this.faultSampler.StopPolling();
            }
            if (this.automaticSampler != null)
            {
                this.automaticSampler.StopPolling();
            }
        }
        /// <summary>
        /// Called once from InitializeClass. Until it runs, no connection, progress, fatal-error,
        /// query, display or tab-visibility events reach this view model.
        /// </summary>
        private void SubscribeToIsConnectedEvent()
        {
            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Subscribe(FireOnConnectionChanged);
            EventsManager.Instance.eventHanlder.GetEvent<ProgressBarEvent>().Subscribe(FireOnConnectingProgressBarEvent);
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEventToMain>().Subscribe(FireOnFatalErrorEventToMain);
            EventsManager.Instance.eventHanlder.GetEvent<AskStopQueriesEvent>().Subscribe(FireOnAskStopQueriesEvent);
            EventsManager.Instance.eventHanlder.GetEvent<DisplayViewEvent>().Subscribe(FireOnDisplayControlEvent);
            EventsManager.Instance.eventHanlder.GetEvent<DynamicTabsVisibilityEvent>().Subscribe(FireOnDynamicTabsVisibilityEvent);
        }
        /// <summary>
        /// The parameter State hides the State poll-gate field. Here it is the tabs' visibility.
        /// Disconnect is re-enabled only if a device is connected.
        /// </summary>
        private void FireOnDynamicTabsVisibilityEvent(bool State)
        {
            if (!State)
            {
                DisconnectEnable = false;
            }
            else
            {
                if (ConnectionState)
                {
                    DisconnectEnable = true;
                }
            }
        }
        /// <summary>
        /// Forwards the requested view straight to FunctionalityManager as the tab to display.
        /// </summary>
        private void FireOnDisplayControlEvent(EView view)
        {
            this.FunctionalityManager.SetDisplayTab(view);
        }
        private void FireOnConnectingProgressBarEvent(ProgressBarEventArgs e)
        {
            LoadingDelay(e.BackgroundStatus);
        }

        /// <summary>
        /// Only a false-to-true transition arms the poll gate and enables Disconnect, and only
        /// true-to-false disables it. An event that repeats the current state changes neither, but
        /// it still fully reinitializes the tabs and samplers.
        /// </summary>
        public void FireOnConnectionChanged(ConnectionStatusEventArgs e)
        {
            if (!ConnectionState && (e.IsConnected)) //  autoconnection
            {
                DisconnectEnable = true;
                State = true;
            }
            else if (ConnectionState && !e.IsConnected) //  autodisconnection
            {
                DisconnectEnable = false;
            }
            ConnectionState = e.IsConnected; // after we shoud initialize previous state because we are going to initialize devicefunctionality
            InitializeFunctionality(e.IsConnected, e.IsMultiModelMode, e.AvoidSwitching);
        }

        private void ShowOutput(bool state)
        {
            // Also passes the flag to SynchronizationWithQueries, so the toggle's visibility and
            // the base class's query synchronization change together.
            OutputStateVisibility = state ? Visibility.Visible : Visibility.Collapsed;
            OutputEnable = state;
            SynchronizationWithQueries(state);
        }
        private void PublishStopQueries(bool Stop)
        {
            EventsManager.Instance.eventHanlder.GetEvent<StopQueriesEvent>().Publish(Stop);
        }
        private void PublishShutDown(bool IsShutDown)
        {
            EventsManager.Instance.eventHanlder.GetEvent<ShutDownEvent>().Publish(IsShutDown);
        }

        private void InitializeFunctionality(bool IsConnected, bool IsMultiModelMode, bool AvoidSwitching)
        {
            // Always stops sampling first, so no sampler keeps polling through a tab rebuild or a
            // device change.
            StopBackgroundQueries();
            if (!IsConnected)
            {
                // In offline mode the dynamic container is cleared and the ViewModelLocator
                // statics are nulled, so offline views see no device language, series or
                // interface.
                BootstrapCore.ContainerManager.InitializeDynamic(null);
                TabsOptions options = new TabsOptions();
                if (IsMultiModelMode)
                {
                    // In multi-model mode the offline tabs skip their initialization.
                    options.SkipInitialize = true;
                }
                options.AvoidSwitching = AvoidSwitching;
                FunctionalityManager.ShowOfflineMode(options);

                ViewModelLocator.elanguage = null;
                ViewModelLocator.eseries = null;
                ViewModelLocator.Interface = null;
            }
            else
            {
                ISeries isSerie = this.Device.Product;
                // The dynamic container has to be set before ShowDeviceFunctionality resolves the
                // device views. Sampling starts last, once the views exist. An AC device gets the
                // AC registrations, every other device the DC ones.
                BootstrapCore.ContainerManager.InitializeDynamic(isSerie.GetSeries() == ESeries.GenesysPlusAC
                    ? ResolveDynamicContainer.GetACAC()
                    : ResolveDynamicContainer.GetACDC());

                // The statics are filled before ShowDeviceFunctionality, so the device views it
                // creates can read the language, series and interface.
                ViewModelLocator.elanguage = this.Device.Programming.GetLanguage();
                ViewModelLocator.eseries = isSerie.GetSeries();
                ViewModelLocator.Interface = this.Device.Interface;

                FunctionalityManager.ShowDeviceFunctionality(this.Device.Programming.GetLanguage(), isSerie.GetSeries(), this.Device.Interface);

                StartBackgroundQueries();
            }
        }

        protected override void PublishFatalErrorEvent(string msg)
        {
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEvent>().Publish(msg);
        }

        /// <summary>
        /// Runs on the UI dispatcher, so any thread may call it. Each call first resets to the
        /// plain state (no blur, workspace enabled, progress and reconnect views hidden) and then
        /// applies the status. For example, Reconnect ends with BlurScreen 10, the workspace
        /// disabled, the progress view visible, the stop-reconnection button visible and enabled,
        /// and the title "Trying to reconnect".
        /// </summary>
        private void LoadingDelay(EBackgroundStatus backgroundStatus)
        {
            {
                SynchronizeDispatcher.InvokeDispatcher(() =>
                {
                    ReconnectionEnabled = false;
                    ReconnectionVisibility = Visibility.Hidden;
                    ProgressBarViewVisibility = Visibility.Hidden;
                    BlurScreen = 0;
                    WorkspaceIsEnabled = true;
                    // Every status except None blurs and locks the workspace behind the
                    // progress view.
                    if (backgroundStatus != EBackgroundStatus.None)
                    {
                        BlurScreen = 10;
                        WorkspaceIsEnabled = false;
                        ProgressBarViewVisibility = Visibility.Visible; ;
                    }
                    else
                    {
                        // Only None resets the taskbar icon. Every other case except Test sets it
                        // to Indeterminate below.
                        TaskbarMenuHelper.SetIconState(EIconState.None);
                    }
                    switch (backgroundStatus)
                    {
                        case EBackgroundStatus.Connect:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = ConnectionMessage;
                            break;
                        case EBackgroundStatus.UpdateMultiModel:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = UpdateMultiModelMessage;
                            break;
                        case EBackgroundStatus.ExitingTerminal:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = ExitingTerminalMessage;
                            break;
                        case EBackgroundStatus.ClearTable:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = ClearingTableMessage;
                            break;
                        case EBackgroundStatus.Disconnect:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = DisconnectionMessage;
                            break;
                        case EBackgroundStatus.Reconnect:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            // Only this status enables the stop-reconnection button.
                            // AbortReconnect shows it but leaves it disabled.
                            ReconnectionEnabled = true;
                            ReconnectionVisibility = Visibility.Visible;
                            ConnectionTitle = ReconnectionMessage;
                            break;
                        case EBackgroundStatus.AddingDevice:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = AddingDeviceMessage;
                            break;
                        case EBackgroundStatus.Refresh:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = RefreshingDevicesTableTitle;
                            break;
                        case EBackgroundStatus.InitializeMM:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = InitializingMMTitle;
                            break;
                        case EBackgroundStatus.ChangeLanguage:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = ChangeLanguageTitle;
                            break;
                        case EBackgroundStatus.Switch:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ConnectionTitle = SwitchingDevicesTitle;
                            break;
                        // Test keeps the blurred, locked layout set above but sets no
                        // title, so ConnectionTitle keeps its previous text.
                        case EBackgroundStatus.Test:
                            break;
                        case EBackgroundStatus.AbortReconnect:
                            TaskbarMenuHelper.SetIconState(EIconState.Indeterminate);
                            ReconnectionVisibility = Visibility.Visible;
                            ConnectionTitle = AbortReconnectionMessage;
                            break;
                        case EBackgroundStatus.None:
                            // Clears the title so no stale progress text remains once the overlay
                            // is hidden.
                            ConnectionTitle = string.Empty;
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Order matters. The toggle is hidden and ConnectionState is cleared before subscribing,
        /// so the first ConnectionChangedEvent is read as a fresh connect. The offline tabs are
        /// then shown as the starting layout.
        /// </summary>
        private void InitializeClass()
        {
            ShowOutput(false);
            OverlayVisibility = Visibility.Collapsed;
            ConnectionState = false;

            SubscribeToIsConnectedEvent();
            LoadingDelay(EBackgroundStatus.None);
            FunctionalityManager.ShowOfflineMode(new TabsOptions());

            // The main window is resolved and its Closing event hooked on a new thread. Until that
            // thread finishes, closing the window skips the quit confirmation.
            Thread thread = new Thread(() =>
            {
                metroWindow = BootstrapCore.ContainerManager.Resolve<IMainWindow>();
                TaskbarMenuHelper.Window = metroWindow;
                metroWindow.Closing += this.MainWindow_Closing;

            });
            thread.Start();

        }
        public override async Task InitializeViewModel()
        {
            // Base initialization completes before this class subscribes to events or shows any
            // tabs.
            await base.InitializeViewModel();
            InitializeClass();
        }

        #endregion
    }

}
