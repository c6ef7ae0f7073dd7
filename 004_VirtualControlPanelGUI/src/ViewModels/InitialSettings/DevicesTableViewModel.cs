/*
 * Runs the device table on the initial settings screen: it turns discovered device entries into
 * table rows, keeps them numbered and grouped, and drives connecting, disconnecting and switching
 * the main connection from those rows. Entries arrive through AddTableDeviceEvent and become rows
 * in AvailableDevices. DetectedDevices is a grouped ListCollectionView over that collection and is
 * rebuilt after each structural change. A connect goes through AccessHelper.GetDeviceAccess, then
 * DeviceReadyToUseAsync attaches device handlers, may offer a switch from SCPI to GEN, and
 * publishes the connection. A fatal device error triggers a full disconnection and, outside
 * multi-model mode, a ReconnectHelper run whose result comes back in FireOnReconnectCompleteEvent.
 * CurrentDevice and LastDevice are static, and InitializeViewModel must run before any of the
 * event-driven paths work.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.CrossPlatform.Services.DeviceTester;
using VirtualControlPanel.CrossPlatform.Services.ReconnectHelper;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;
using FenleVik.WindowsHelpers;
using FenleVik.CoreHelpers.UI;

namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    class DevicesTableViewModel : BaseConnectionViewModel
    {
        #region Local Members
        /// <summary>
        /// Passed to SetDeviceSelectedIndex when the previously selected row is gone after a
        /// refresh; -1 is the usual WPF selector index for no selection.
        /// </summary>
        const int RemoveSelection = -1;
        /// <summary>
        /// Maximum number of simulator rows. IsSimulationLimit compares against it, so while two
        /// simulator rows exist a third is rejected with an error message.
        /// </summary>
        const int LimitSimulationInstances = 2;

        /// <summary>
        /// Created anew by every refresh. Its completion handler removes itself before updating the
        /// table.
        /// </summary>
        DeviceTester Tester;
        /// <summary>
        /// Created by StartReconnect. FireOnReconnectCompleteEvent detaches from it when the
        /// attempt ends.
        /// </summary>
        ReconnectHelper Reconnecter;

        int deviceSelectedIndex;
        IDevicePropModel deviceSelected;

        /// <summary>
        /// Static, like currentDevice, so it is shared by every instance of this view model. It
        /// holds the device connected before the latest disconnection. Disconnection and
        /// reconnection log entries read it, and the reconnect after a fatal error targets it.
        /// </summary>
        private static IDevicePropModel LastDevice;
        /// <summary>
        /// The row that owns the main connection. It is null whenever nothing is connected, and
        /// IsUserAskConnection relies on that.
        /// </summary>
        static IDevicePropModel currentDevice;
        private System.Windows.Data.ListCollectionView detectedDevices;
        /// <summary>
        /// Count of rows flagged for multi-model. RefreshBadged sets it through
        /// ActiveMultiModelCounter, which also derives the badge text.
        /// </summary>
        private int activeMultiModelCounter;
        private string badgedText;
        bool tableButtonsEnable;

        /// <summary>
        /// Raised by PublishMultiModelDevicesEvent with the rows whose Add2MultiModel flag is set.
        /// </summary>
        public MultiModelDevicesEventHandler UserAddMultiModelUnitEvent;

        /// <summary>
        /// Backing list of every table row. Rows are added and removed on the dispatcher. Its
        /// CollectionChanged handler, attached in WireUpEvents, refreshes the badge and the button
        /// state after every change.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<IDevicePropModel> AvailableDevices = new System.Collections.ObjectModel.ObservableCollection<IDevicePropModel>();

        /// <summary>
        /// Mirrors ScanningStateChangeEvent. ChangeConnectionStateAsync polls it to wait for
        /// scanning to stop before connecting.
        /// </summary>
        bool IsScanningOn = false;
        /// <summary>
        /// Mirrors MultiModelStateEvent. It selects the disconnection variant used after a fatal
        /// error or a language change, and it suppresses the automatic reconnect.
        /// </summary>
        bool IsMultModelOn = false;
        #endregion //Local Members

        #region Constructor
        public DevicesTableViewModel()
        {
        }

        /// <summary>
        /// Clears the shared connection state once, before any instance exists.
        /// </summary>
        static DevicesTableViewModel()
        {
            CurrentDevice = null;
            LastDevice = null;

        }
        #endregion //Constructor

        #region Model

        /// <summary>
        /// Written by SetDeviceSelected and SetDeviceSelectedIndex so the selection follows a row
        /// after the table is rebuilt.
        /// </summary>
        public int DeviceSelectedIndex
        {
            get
            {
                return deviceSelectedIndex;
            }

            set
            {
                deviceSelectedIndex = value;
                OnPropertyChanged("DeviceSelectedIndex");
            }
        }

        /// <summary>
        /// The row that double-click, switching and the post-language-change reconnect act on.
        /// </summary>
        public IDevicePropModel DeviceSelected
        {
            get
            {
                return deviceSelected;
            }

            set
            {
                deviceSelected = value;
                OnPropertyChanged("DeviceSelected");
            }
        }

        static IDevicePropModel CurrentDevice
        {
            get
            {
                return currentDevice;
            }

            set
            {
                currentDevice = value;
            }
        }

        /// <summary>
        /// Replaced as a whole by IndexAndUpdateMultiDrops, so bindings receive a fresh view that
        /// already carries the group description.
        /// </summary>
        public System.Windows.Data.ListCollectionView DetectedDevices
        {
            get
            {
                return detectedDevices;
            }
            set
            {
                detectedDevices = value; OnPropertyChanged("DetectedDevices");
            }
        }

        public int ActiveMultiModelCounter
        {
            get
            {
                return activeMultiModelCounter;
            }

            set
            {
                // Keeps the badge in step with the count. For example, 3 gives "Devices: 3", while
                // 0 or any negative value gives an empty badge.
                activeMultiModelCounter = value;
                { if (activeMultiModelCounter > 0) { BadgedText = String.Format("Devices: {0}", activeMultiModelCounter); } else { BadgedText = string.Empty; } }
                OnPropertyChanged("ActiveMultiModelCounter");
            }
        }



        public string BadgedText
        {
            get { return badgedText; }
            set
            {
                badgedText = value;
                OnPropertyChanged("BadgedText");
            }
        }

        /// <summary>
        /// True only while there is no connection and no scan running. Callers off the UI thread
        /// set it through UpdateTableButtonEnabledState.
        /// </summary>
        public bool TableButtonsEnable
        {
            get
            {
                return tableButtonsEnable;
            }

            set
            {
                tableButtonsEnable = value;
                OnPropertyChanged("TableButtonsEnable");
            }

        }
        #endregion //Model

        #region Commands

        private ICommand clearTableCommand;
        public ICommand ClearTableCommand
        {
            get
            {
                {
                    // Created on first access and reused afterwards. The other command properties
                    // below follow the same pattern.
                    if (clearTableCommand == null) { clearTableCommand = new RelayCommand(ClearTableExecute); }
                    return clearTableCommand;
                }
            }
        }

        private void ClearTableExecute(object a)
        {
            // Rows that are connected survive the clear; see ClearAvailableDevices.
            ClearAvailableDevices();
        }

        private ICommand refreshTableCommand;
        public ICommand RefreshTableCommand
        {
            get
            {
                {
                    if (refreshTableCommand == null) { refreshTableCommand = new RelayCommand(RefreshTableExecute); }
                    return refreshTableCommand;
                }
            }
        }

        private void RefreshTableExecute(object a)
        {
            // An empty table starts no test and leaves the progress state untouched.
            if (AvailableDevices.Count() > 0)
            {
                BaseTabViewModel.ProgressBarState(EBackgroundStatus.Test);

                //DeviceTester Instance
                Tester = new DeviceTester(AvailableDevices, CurrentDevice);
                // The handler is attached before StartTest, so a completion raised during the
                // start is still caught. FireOnTestFinish then detaches it and prunes the table.
                Tester.TestCompleteEvent += FireOnTestFinish;
                Tester.StartTest();
            }
        }


        private ICommand mouseDoubleClickCommand;

        public ICommand MouseDoubleClickCommand
        {
            get
            {
                {
                    if (mouseDoubleClickCommand == null) { mouseDoubleClickCommand = new RelayCommand(MouseDoubleClickExecute); }
                    return mouseDoubleClickCommand;
                }
            }
        }

        /// <summary>
        /// async void because it is a command target. Clicks with no selected row do nothing.
        /// </summary>
        private async void MouseDoubleClickExecute(object _)
        {
            if (DeviceSelected != null)
            {
                await ChangeConnectionStateAsync();
            }
        }

        /// <summary>
        /// Per-row command assigned in CreateExtendedDeviceProperties. Unlike
        /// MouseDoubleClickExecute it does not check DeviceSelected first.
        /// </summary>
        private async void ChangeConnectionStateExecute(object _)
        {
            await ChangeConnectionStateAsync();
        }

        private async void UpdateMultiModelExecute(object _)
        {
            // The UpdateMultiModel progress state stays on until the wrapped update has completed,
            // then returns to None.
            BaseTabViewModel.ProgressBarState(EBackgroundStatus.UpdateMultiModel);
            await AddMultiModelDevices();
            BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
        }

        private Task AddMultiModelDevices()
        {
            // Wraps the synchronous UpdateMultiModelDevices so callers can await it through
            // AsyncWapperHelper.WrapAsync.
            Action addMultiModelAction = () => UpdateMultiModelDevices(AvailableDevices);

            return AsyncWapperHelper.WrapAsync(addMultiModelAction);
        }

        private void RefreshBadged()
        {
            // The count runs on the dispatcher because AvailableDevices is a UI-bound collection
            // and the counter raises property-change notifications.
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                var MultiModelDevices = AvailableDevices.Where(device => device.Add2MultiModel);
                ActiveMultiModelCounter = MultiModelDevices.Count();
            });
        }

        private ICommand startMultiModelModeCommand;

        public ICommand StartMultiModelModeCommand
        {
            get
            {
                if (startMultiModelModeCommand == null) { startMultiModelModeCommand = new RelayCommand(StartMultiModelModeExecute); }
                return startMultiModelModeCommand;
            }
        }

        private void StartMultiModelModeExecute(object a)
        {
            // Only switches the visible tab. The multi-model device list itself is published by
            // UpdateMultiModelDevices.
            BaseTabViewModel.SwitchTab(EView.MultiModel);
        }
        #endregion //Commands

        private static async Task<bool> TryStopScanningAsync()
        {
            // Asks the user and, on yes, publishes StopScanningEvent and returns true. It does not
            // wait for scanning to end; the caller polls IsScanningOn for that.
            bool state = await NotifyDialogMessageYesNo("Scanning if currently running", "Do you want to stop?");
            if (state)
            {
                PublishStopScanningEvent();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks one of three branches from ConnectionMode and the rows involved. It connects when
        /// disconnected with no CurrentDevice, disconnects when connected and the clicked row is
        /// the current one, and otherwise offers a switch. Example: while connected to row A,
        /// clicking row B fails the first test because CurrentDevice is set, and fails the second
        /// because B is not A, so the switch dialog appears.
        /// </summary>
        private async Task ChangeConnectionStateAsync()
        {
            //connection
            if (IsUserAskConnection())
            {
                if (IsScanningOn)
                {
                    // Clears the row's connection flag while the user decides.
                    // StartConnectionAsync sets it true again once the connection begins.
                    DeviceSelected.ConnectionState = false;

                    bool shouldCancel = !await TryStopScanningAsync();
                    if (shouldCancel)
                    {
                        return;
                    }

                    // Polls every 100 ms until ScanningStateChangeEvent reports false. There is no
                    // timeout, so the connection waits as long as scanning runs.
                    while (IsScanningOn)
                    {
                        await Task.Delay(100);
                    }
                }

                StartMainConnectionTransition(DeviceSelected);
            }
            //disconnection
            else if (IsUserAskDisconnection(CurrentDevice, DeviceSelected))
            {
                // Order matters here: the flag is cleared and the device disconnected first, then
                // the row is kept in LastDevice for the disconnection log, and only then is
                // CurrentDevice released.
                CurrentDevice.ConnectionState = false;
                FullDisconnection(Device.Key);
                LastDevice = CurrentDevice;
                CurrentDevice = null;
            }
            // switching connection
            else
            {
                // If the user declines the switch, the existing connection stays as it is and only
                // this row's flag has been reset.
                DeviceSelected.ConnectionState = false;

                var isChangeConnection = await IsChangeUserConnection();

                if (isChangeConnection)
                {
                    SwitchMainConnectionTransition(CurrentDevice, DeviceSelected);
                }
            }
        }
        /// <summary>
        /// Compares the rows by reference, so only the exact row object that owns the connection
        /// counts as a disconnection request.
        /// </summary>
        private bool IsUserAskDisconnection(IDevicePropModel currentExDevice, IDevicePropModel newExDevice)
        {
            return ConnectionMode == EConnectionStatus.Connected
                && newExDevice != null
                && currentExDevice != null
                && newExDevice == currentExDevice;
        }

        /// <summary>
        /// Both conditions must hold; a Reconnecting mode, for instance, never counts as a
        /// connection request.
        /// </summary>
        private bool IsUserAskConnection()
        {
            return ConnectionMode == EConnectionStatus.Disconnected
                && CurrentDevice == null;
        }

        /// <summary>
        /// Decides by IsTheSameMultiDrop. A null result means the new row matches the current
        /// connection on multidrop, address, language, IDN and baud rate. In that case the main
        /// device access is only reactivated and the Control view shown, with no reconnection. Any
        /// other result disconnects the old device and connects the new row.
        /// </summary>
        private async void SwitchMainConnectionTransition(IDevicePropModel currentDevice, IDevicePropModel newDevice)
        {
            BaseTabViewModel.ProgressBarState(EBackgroundStatus.Switch);

            // Captured before any change, so the disconnection targets the device that was
            // connected when the switch began.
            var oldGuid = Device.Key;

            var isTheSameMultiDrop = IsTheSameMultiDrop(currentDevice, newDevice);

            if (isTheSameMultiDrop is null)
            {
                AccessHelper.ActiveConnection(AccessHelper.GetMainDeviceAccess().Key);

                SynchronizeDispatcher.InvokeDispatcher(() => EventsManager.Instance.eventHanlder.GetEvent<DisplayViewEvent>().Publish(EView.Control));

                BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);

                return;
            }

            if (isTheSameMultiDrop == false)
            {
                FullDisconnection(oldGuid);
            }
            else
            {
                FullDisconnection(oldGuid);
            }

            await StartConnectionAsync(newDevice);
        }

        private void StartMainConnectionTransition(IDevicePropModel exDeviceProp)
        {
            // The Connect progress state is cleared either by DeviceReadyToUseAsync or by the
            // failure branch of StartConnectionAsync.
            BaseTabViewModel.ProgressBarState(EBackgroundStatus.Connect);
            StartConnectionAsync(exDeviceProp);
        }

        private async Task StartConnectionAsync(IDevicePropModel exDeviceProp)
        {
            // The row and the Connected mode are set before the attempt and undone on failure. The
            // failure path restores the mode, clears the row flag and CurrentDevice, shows the
            // error, re-enables the buttons and resets the progress state.
            CurrentDevice = exDeviceProp;

            // The flag is bound to the UI, so it is set through the dispatcher.
            SynchronizeDispatcher.InvokeDispatcher(() => CurrentDevice.ConnectionState = true);

            ConnectionMode = EConnectionStatus.Connected;

            var deviceManager = await ConnectAsync(CurrentDevice);

            if (deviceManager is not null)
            {
                await DeviceReadyToUseAsync(deviceManager);
            }
            else
            {
                ConnectionMode = EConnectionStatus.Disconnected;
                SynchronizeDispatcher.InvokeDispatcher(() => CurrentDevice.ConnectionState = false);
                CurrentDevice = null;
                await NotifyErrorMessageAsync(CommunicationAlerts.ConnectionFailedOopsMessage);
                UpdateTableButtonEnabledState(true);
                BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
            }
        }

        /// <summary>
        /// Any exception is turned into null, so a thrown connection error and a null result both
        /// end in the failure branch of StartConnectionAsync.
        /// </summary>
        private async Task<IDeviceAccess> ConnectAsync(IDevicePropModel exDeviceProp)
        {
            try
            {
                return await AccessHelper.GetDeviceAccess(exDeviceProp.Address, exDeviceProp.DeviceProperties, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Handlers are attached and the manager set before the language check. If the user accepts
        /// the switch to GEN, the method returns early with the ChangeLanguage progress still
        /// shown. The connection event and the Control view then come later, from
        /// OnChangeLanguageCommandSent reconnecting.
        /// </summary>
        private async Task DeviceReadyToUseAsync(IDeviceAccess device)
        {
            InitialOnDeviceReady(device);

            if (await WhenNeedPrimaryLanguageSugesstion(device) == true)
            {
                return;
            }

            PublishConnectionEvent();

            UpdateTableButtonEnabledState(false);

            SynchronizeDispatcher.InvokeDispatcher(() => EventsManager.Instance.eventHanlder.GetEvent<DisplayViewEvent>().Publish(EView.Control));

            BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
        }

        private void InitialOnDeviceReady(IDeviceAccess device)
        {
            // Removing a handler before adding it leaves exactly one subscription, even when the
            // same device access is readied again, for example after a reconnect. Removing a
            // handler that was never added does nothing.
            device.FatalError -= FireOnDeviceNotResponse;
            device.FatalError += FireOnDeviceNotResponse;

            device.Programming.LanguageChangedEvent -= FireOnLanguageChangedEvent;
            device.Programming.LanguageChangedEvent += FireOnLanguageChangedEvent;

            device.Programming.SystErrorEvent -= FireOnSystErrorEvent;
            device.Programming.SystErrorEvent += FireOnSystErrorEvent;

            device.Programming.SendQueryMessageEvent -= FireOnSendQueryMessageEvent;
            device.Programming.SendQueryMessageEvent += FireOnSendQueryMessageEvent;

            device.Programming.SendSetMessageEvent -= FireOnSendSetMessageEvent;
            device.Programming.SendSetMessageEvent += FireOnSendSetMessageEvent;

            // Called after the handlers are attached, so the device manager is set with its events
            // already wired.
            SetDeviceManager(device);
        }

        /// <summary>
        /// Returns true only when the user accepted and the language command was sent. The progress
        /// state switches to ChangeLanguage before sending.
        /// </summary>
        private async Task<bool> SuggestAndExecutePrimaryLanguage(IDeviceAccess device)
        {
            var state = await NotifyDialogMessageYesNo(UserDialogMessages.SCPIToGENTitle, UserDialogMessages.SCPIToGENMessage);

            if (state == true)
            {
                BaseTabViewModel.ProgressBarState(EBackgroundStatus.ChangeLanguage);
                ChangeToPrimaryLanguage(device);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The suggestion appears only when the device currently speaks SCPI and ProductResolver
        /// reports that its series supports a language-change command over this interface.
        /// </summary>
        private async Task<bool> WhenNeedPrimaryLanguageSugesstion(IDeviceAccess device)
        {
            var product = device.Product;
            var language = device.Programming.GetLanguage();
            var connectionWay = device.Interface;

            if (language == ELanguage.SCPI && ProductResolver.IsDeviceHasLanguageChangeCommand(product.GetSeries(), connectionWay))
            {
                var isExecuted = await SuggestAndExecutePrimaryLanguage(device);

                if (isExecuted)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the DC power source type is handled here. The message's own post delay is passed
        /// on so the unit has time before the reply callback disconnects it.
        /// </summary>
        private void ChangeToPrimaryLanguage(IDeviceAccess device)
        {
            if (GetPowerSourceType() == EPowerSource.DC)
            {
                // The cast to IDCProgramming gives access to the language-change message, which
                // the common programming interface does not expose.
                var dcProgramming = device.Programming as VirtualControlPanel.DeviceAccess.ProtocolStrategy.IDCProgramming;
                var msg = dcProgramming.GetSetSYSTemLANGuageMessage(null);
                // The reply to the language command is handled by OnChangeLanguageCommandSent,
                // which tears down and rebuilds the connection.
                var options = GetInteractiveMsgOptin(OnChangeLanguageCommandSent);
                options.PostDelay = msg.GetPostDelay();
                device.Programming.SetNonValidateMessage(msg.GetContent(), options);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Runs when the language command gets its reply. It disconnects, re-tests DeviceSelected
        /// as a GEN device, and on success republishes the multi-model list and connects again. On
        /// failure it only clears the progress state, leaving the device disconnected.
        /// </summary>
        private async void OnChangeLanguageCommandSent(IReceivedMessage receivedMessage)
        {
            FullDisconnection(Device.Key);

            var isInitializedSucceed = await TryInitializeAfterLanguageChange(DeviceSelected);

            if (isInitializedSucceed == false)
            {
                BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
                return;
            }

            UpdateMultiModelDevices(AvailableDevices);
            StartMainConnectionTransition(DeviceSelected);
        }

        private static async Task<bool> TryInitializeAfterLanguageChange(IDevicePropModel exDeviceProp)
        {
            // The language is set before the availability test so the test speaks GEN. It stays
            // GEN even when the test fails.
            exDeviceProp.SetLanguage(ELanguage.GEN);

            var IDN = await CheckAvailabilityAsync(exDeviceProp);

            if (!String.IsNullOrEmpty(IDN))
            {
                // The stored IDN is replaced only by a non-empty answer.
                exDeviceProp.IDN = IDN;
                return true;
            }

            return false;
        }

        private static async Task<string> CheckAvailabilityAsync(IDevicePropModel exDeviceProp)
        {
            IDeviceProp deviceProp = exDeviceProp.DeviceProperties;

            int address = exDeviceProp.Address;

            TestResult result = await AccessHelper.TestDeviceAvailable(deviceProp, address);

            // Returns null unless the test succeeded, which TryInitializeAfterLanguageChange
            // treats as failure.
            return result.Succeeded ? result.IDN : null;
        }

        private void StartReconnect(IDevicePropModel exDeviceProp)
        {
            // The Reconnecting mode makes IsUserAskConnection and IsUserAskDisconnection both
            // false until the attempt ends. FireOnReconnectCompleteEvent then sets Connected or
            // Disconnected.
            ConnectionMode = EConnectionStatus.Reconnecrting;

            Reconnecter = new ReconnectHelper(exDeviceProp);
            Reconnecter.ReconnectCompleteEvent += FireOnReconnectCompleteEvent;
            Reconnecter.StartReconnect();

            // The log entry describes LastDevice, not the argument.
            AddLogEvent(isReconnection: true);
        }

        /// <summary>
        /// Returns a three-way result. False means the rows are not in the same multidrop. True
        /// means they share a multidrop but differ in address, language, IDN or, for RS devices,
        /// baud rate. Null means they share a multidrop and none of those differ. Example: same
        /// multidrop with addresses 1 and 2 gives true.
        /// </summary>
        private static bool? IsTheSameMultiDrop(IDevicePropModel currentDeviceProp, IDevicePropModel newDeviceProp)
        {
            if (ProductResolver.IsTheSameMultiDrop(currentDeviceProp.DeviceProperties, newDeviceProp.DeviceProperties))
            {
                if (currentDeviceProp.Address != newDeviceProp.Address)
                {
                    return true;
                }
                else if (currentDeviceProp.Language != newDeviceProp.Language)
                {
                    return true;
                }
                else if (currentDeviceProp.IDN != newDeviceProp.IDN)
                {
                    return true;
                }
                else if (currentDeviceProp.DeviceProperties is RSDevice currentRS && newDeviceProp.DeviceProperties is RSDevice newRS
                    && currentRS.BaudRate != newRS.BaudRate)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Toggles every row's multi-model checkbox. It is called with false while scanning runs
        /// and with true when scanning ends.
        /// </summary>
        private void TableEntriesEnable(bool state)
        {
            foreach (IDevicePropModel device in AvailableDevices)
            {
                device.Add2MultiModelEnable = state;
            }
        }

        /// <summary>
        /// The badge is refreshed first. The Where filter is deferred, so subscribers see the flags
        /// as they are when they enumerate the list.
        /// </summary>
        private void UpdateMultiModelDevices(IEnumerable<IDevicePropModel> newDevices)
        {
            RefreshBadged();
            IEnumerable<IDevicePropModel> multiModelDevices = newDevices.Where(device => device.Add2MultiModel);
            PublishMultiModelDevicesEvent(new MultiModelDevicesEvent(multiModelDevices));
        }

        /// <summary>
        /// Resets multi-model mode and disables the table buttons until a connection or scanning
        /// change updates them.
        /// </summary>
        void InitializeClass()
        {
            IsMultModelOn = false;
            TableButtonsEnable = false;
        }

        /// <summary>
        /// Must run only once; each call would add another subscription to every event listed here.
        /// </summary>
        void WireUpEvents()
        {
            AddTableDeviceEvent += FireOnAddTableDeviceEvent;
            AvailableDevices.CollectionChanged += FireOnAvailableDevicesChanged;

            EventsManager.Instance.eventHanlder.GetEvent<OpenMainConnectionEvent>().Subscribe(FireOnOpenMainConnectionEvent);
            EventsManager.Instance.eventHanlder.GetEvent<ScanningStateChangeEvent>().Subscribe(FireOnScanningStateChangeEvent);
            EventsManager.Instance.eventHanlder.GetEvent<RemoveMainConnectionFromMultiModelEvent>().Subscribe(FireOnRemoveMainConnectionFromMultiModelEvent);
            EventsManager.Instance.eventHanlder.GetEvent<MultiModelStateEvent>().Subscribe(FireOnMultiModelStateEvent);
        }

        private async Task<bool> IsChangeUserConnection()
        {
            // A yes answer is required before an existing connection is replaced.
            var state = await NotifyDialogMessageYesNo(UserDialogMessages.AlreadyConnectedDialogTitle, UserDialogMessages.AlreadyConnectedContent);

            if (state)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each entry's table index is its 1-based position in the input, including entries whose
        /// device type is not recognised and therefore produce no row. Example: entries LAN,
        /// unknown, RS give the LAN row index 1 and the RS row index 3. The rows are then
        /// renumbered per group by IndexAndUpdateMultiDrops.
        /// </summary>
        private void CreateDevicesTable(IEnumerable<Tuple<IDeviceProp, string, int>> devicesEntries)
        {
            for (int i = 0; i < devicesEntries.Count(); i++)
            {
                var deviceEntry = devicesEntries.ElementAt(i);

                // From IDevicePropModel to devicePropsJunction
                IDevicePropModel devicePropsJunction = CreateExtendedDeviceProperties(deviceEntry, 1 + i);

                if (devicePropsJunction != null)
                {
                    // New rows start with multi-model selection enabled; scanning later toggles
                    // this through TableEntriesEnable.
                    devicePropsJunction.Add2MultiModelEnable = true;

                    AddAvailableDevices(devicePropsJunction);
                }
            }

            IndexAndUpdateMultiDrops();
        }

        /// <summary>
        /// Reads the tuple as the device properties, the description and the address. It builds the
        /// row type matching the device type, grouped under the interface name and a
        /// connection-specific resource: an IP, COM port, resource or EtherCAT interface, or an
        /// empty string for a simulator. Any other device type yields null.
        /// </summary>
        private IDevicePropModel CreateExtendedDeviceProperties(Tuple<IDeviceProp, string, int> deviceEntry, int tableIndex)
        {
            IDevicePropModel model = null;

            IDeviceProp deviceProp = deviceEntry.Item1;
            string interfaceLabel = Enum.GetName(typeof(EInterface), deviceEntry.Item1.Interface);
            string description = deviceEntry.Item2;
            int address = deviceEntry.Item3;

            if (deviceProp is LANDevice lanDevice)
            {
                string ip = lanDevice.GetIP();
                model = new LANDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, ip), tableIndex++);
            }
            else if (deviceProp is RSDevice rsDevice)
            {
                string port = rsDevice.COMPort;
                model = new RSDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, port), tableIndex++);
            }
            else if (deviceProp is USBDevice usbDevice)
            {
                string resource = usbDevice.COMPort;
                model = new USBDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, resource), tableIndex++);
            }
            else if (deviceProp is IEEEDevice ieeeDevice)
            {
                string resource = ieeeDevice.Resource;
                model = new IEEEDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, resource), tableIndex++);
            }
            else if (deviceProp is ModbusDevice modbusDevice)
            {
                string ip = modbusDevice.IP;
                model = new ModbusDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, ip), tableIndex++);
            }
            else if (deviceProp is EtherCATDevice etherCATDevice)
            {
                string ip = etherCATDevice.EtherCATInterface;
                model = new EtherCATDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, ip), tableIndex++);
            }
            else if (deviceProp is SimulatorDevice)
            {
                model = new SimulatorDeviceExtendedUnit(deviceProp, description, address, new GroupInfo(interfaceLabel, string.Empty), tableIndex++);
            }

            if (model is not null)
            {
                // Each row gets its own command instances bound back to this view model. Its
                // multi-model checkbox changes refresh the badge.
                ICommand mouseDoubleClick = new RelayCommand(ChangeConnectionStateExecute);
                ICommand multiModelChecked = new RelayCommand(UpdateMultiModelExecute);
                model.ChangeConnectionStateCommand = mouseDoubleClick;
                model.UpdateMultiModelCommand = multiModelChecked;
                model.MultiModelStateChange = () => RefreshBadged();
            }

            return model;
        }

        private void UpdateTableButtonEnabledState(bool state)
        {
            // Routed through the dispatcher because connection, reconnect and scanning callbacks
            // may arrive off the UI thread.
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                TableButtonsEnable = state;
            });
        }

        void SetDeviceSelected(IDevicePropModel exDeviceProp)
        {
            // A null row is ignored. A row not in the table makes IndexOf return -1, which clears
            // the selection.
            if (exDeviceProp != null)
            {
                DeviceSelectedIndex = AvailableDevices.IndexOf(exDeviceProp);
            }
        }

        void SetDeviceSelectedIndex(int index)
        {
            DeviceSelectedIndex = index;
        }

        /// <summary>
        /// LastDevice is updated only when the mode was Connected, so a disconnection reported
        /// while Reconnecting keeps the earlier LastDevice. The mode and CurrentDevice are always
        /// reset at the end.
        /// </summary>
        void InitializeOnDisconnection()
        {
            if (ConnectionMode == EConnectionStatus.Connected)
            {
                if (CurrentDevice != null) { CurrentDevice.ConnectionState = false; }
                LastDevice = CurrentDevice;
            }

            if (Device != null)
            {
                Device.FatalError -= FireOnDeviceNotResponse;
                Device.Programming.LanguageChangedEvent -= FireOnLanguageChangedEvent;
                Device.Programming.SystErrorEvent -= FireOnSystErrorEvent;
            }

            ConnectionMode = EConnectionStatus.Disconnected;
            CurrentDevice = null;
        }

        /// <summary>
        /// Builds the text used in connection log entries. For example, an RS device on COM3 at
        /// 9600 gives "COM3 with the Baud-Rate 9600". Any unlisted type gives an empty string.
        /// </summary>
        static string GetDevicePropertiesDescription(IDeviceProp deviceProp)
        {
            string description = string.Empty;

            if (deviceProp is LANDevice lan)
            {
                description += lan.IP;
            }
            else if (deviceProp is USBDevice usbDevice)
            {
                description += usbDevice.COMPort;
            }
            else if (deviceProp is RSDevice rsDevice)
            {
                description += rsDevice.COMPort;
                description += " with the Baud-Rate " + rsDevice.BaudRate;
            }
            else if (deviceProp is IEEEDevice ieeeDevice)
            {
                description += ieeeDevice.Resource;
            }
            else if (deviceProp is ModbusDevice modbusDevice)
            {
                description += modbusDevice.IP;
            }
            else if (deviceProp is EtherCATDevice etherCATDevice)
            {
                description += etherCATDevice.EtherCATInterface;
            }
            else if (deviceProp is SimulatorDevice simulatorDevice)
            {
                description += simulatorDevice.IDN;
            }

            return description;
        }

        /// <summary>
        /// Only simulator rows are limited. With two simulators already in the table this returns
        /// true; other device types always return false.
        /// </summary>
        private bool IsSimulationLimit(IDevicePropModel newSimulation,
            IEnumerable<IDevicePropModel> availableDevices)
        {
            if (newSimulation is SimulatorDeviceExtendedUnit)
            {
                var simulations = availableDevices.Where(device => device is SimulatorDeviceExtendedUnit);
                var countOfSimulations = simulations.Count();

                return countOfSimulations >= LimitSimulationInstances;
            }

            return false;
        }

        /// <summary>
        /// Runs on the dispatcher. If a row with the same multidrop and address exists, the new
        /// entry replaces it, at the same position, only when that row is disconnected and differs
        /// in language, IDN or RS baud rate. Otherwise the new entry is dropped. Entries with no
        /// such match are appended. Example: a disconnected SCPI row at index 2, with the same
        /// entry arriving as GEN, is removed and the GEN entry inserted at index 2.
        /// </summary>
        private void AddAvailableDevices(IDevicePropModel newExDeviceProp)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                if (IsSimulationLimit(newExDeviceProp, AvailableDevices))
                {
                    NotifyErrorMessage(String.Format(UserDialogMessages.LimitSimulationInstances, LimitSimulationInstances));
                    return;
                }

                int index = -1;
                for (int i = 0; i < AvailableDevices.Count; i++)
                {
                    IDevicePropModel device = AvailableDevices[i];

                    if (ProductResolver.IsTheSameMultiDrop(newExDeviceProp.DeviceProperties, device.DeviceProperties))
                    {
                        if (newExDeviceProp.Address == device.Address)
                        {
                            if (!device.GetConnectionState())
                            {
                                if (device.Language != newExDeviceProp.Language)
                                {
                                    index = i;
                                    RemoveAvailableDevices(device);
                                    break;
                                }
                                else if (device.IDN != newExDeviceProp.IDN)
                                {
                                    index = i;
                                    RemoveAvailableDevices(device);
                                    break;
                                }
                                else if (device.DeviceProperties is RSDevice first && newExDeviceProp.DeviceProperties is RSDevice second
                                    && first.BaudRate != second.BaudRate)
                                {
                                    index = i;
                                    RemoveAvailableDevices(device);
                                    break;
                                }
                            }
                            // Reached when the matching row is connected or identical, so the new
                            // entry is discarded.
                            return;
                        }
                    }
                }

                // An index of 0 or more means a row was removed above, and the new entry takes its
                // place.
                if (index >= 0)
                {
                    AvailableDevices.Insert(index, newExDeviceProp);
                }
                else
                {
                    AvailableDevices.Add(newExDeviceProp);
                }
            });
        }

        private void RemoveAvailableDevices(IDevicePropModel device)
        {
            AvailableDevices.Remove(device);
        }

        /// <summary>
        /// Walks backwards so RemoveAt indices stay valid. Rows that failed the test are removed
        /// unless they are connected. Afterwards the rows are renumbered and the earlier selection
        /// is restored by reference, or cleared when its row is gone.
        /// </summary>
        private void UpdateTableDevices(IEnumerable<IDevicePropModel> PassedTestDevices)
        {
            SynchronizeDispatcher.InvokeDispatcher(async () =>
            {
                var deviceSelected = DeviceSelected;
                for (int i = AvailableDevices.Count() - 1; i >= 0; i--)
                {
                    var device = AvailableDevices[i];
                    if (!PassedTestDevices.Contains(device))
                    {
                        if (!device.GetConnectionState())
                        {
                            await RemoveDeviceFromTable(i);
                        }
                    }
                }

                IndexAndUpdateMultiDrops();

                if (AvailableDevices.Contains(deviceSelected))
                {
                    SetDeviceSelected(deviceSelected);
                }
                else
                {
                    SetDeviceSelectedIndex(RemoveSelection);
                }
            });
        }

        /// <summary>
        /// Rows are grouped by the text of their Info value and numbered 1 to n within each group
        /// in table order. For example, three rows on one port get 1, 2 and 3. A new grouped view
        /// is then published so the table shows the groups.
        /// </summary>
        private void IndexAndUpdateMultiDrops()
        {
            Dictionary<string, List<IDevicePropModel>> idn2Devices = new Dictionary<string, List<IDevicePropModel>>();

            foreach (var device in AvailableDevices)
            {
                if (idn2Devices.ContainsKey(device.Info.ToString()))
                {
                    idn2Devices[device.Info.ToString()].Add(device);
                }
                else
                {
                    var devices = new List<IDevicePropModel>() { device };
                    idn2Devices.Add(device.Info.ToString(), devices);
                }
            }

            foreach (var devicesPerIDN in idn2Devices.Values)
            {
                for (int i = 0; i < devicesPerIDN.Count(); i++)
                {
                    var device = devicesPerIDN.ElementAt(i);
                    device.Number = i + 1;
                }
            }

            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                ListCollectionView collection = new ListCollectionView(AvailableDevices);
                collection.GroupDescriptions.Add(new PropertyGroupDescription("Info"));
                DetectedDevices = collection;
            });
        }

        /// <summary>
        /// Removes every disconnected row, from the end backwards; connected rows remain. It then
        /// republishes the multi-model list, selects the first remaining row if there is one, and
        /// renumbers.
        /// </summary>
        private async void ClearAvailableDevices()
        {
            BaseTabViewModel.ProgressBarState(EBackgroundStatus.ClearTable);

            for (int i = AvailableDevices.Count() - 1; i >= 0; i--)
            {
                var deviceToBeDeleted = AvailableDevices[i];
                if (!deviceToBeDeleted.GetConnectionState())
                {
                    await RemoveDeviceFromTable(i);
                }
            }

            await AddMultiModelDevices();

            if (AvailableDevices.Count() > 0)
            {
                SetDeviceSelectedIndex(0);
            }

            IndexAndUpdateMultiDrops();

            BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
        }

        /// <summary>
        /// The multi-model flag is cleared and the list republished before the row is removed, so
        /// the published list no longer includes it.
        /// </summary>
        private async Task RemoveDeviceFromTable(int i)
        {
            var device = AvailableDevices[i];
            device.Add2MultiModel = false;
            await AddMultiModelDevices();
            AvailableDevices.RemoveAt(i);
        }
        #region Events Fire
        /// <summary>
        /// Detaches from the tester first, then prunes the table to the rows that passed.
        /// </summary>
        private void FireOnTestFinish(object sender, TestCompleteEventArgs e)
        {
            Tester.TestCompleteEvent -= FireOnTestFinish;
            UpdateTableDevices(e.DevicesPassedTest);
            BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
        }

        /// <summary>
        /// On disconnection the state is reset before logging, because the log entry reads
        /// LastDevice, which InitializeOnDisconnection sets. The table buttons are enabled only
        /// while disconnected.
        /// </summary>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            if (!e.IsConnected)
            {
                InitializeOnDisconnection();
                AddLogEvent(isDisconnection: true);
            }
            else
            {
                AddLogEvent(isConnection: true);
            }

            UpdateTableButtonEnabledState(!e.IsConnected);
        }

        /// <summary>
        /// Only the first true flag counts, in the order connection, disconnection, reconnection;
        /// with none set nothing is logged. A connection entry reads CurrentDevice and the others
        /// read LastDevice. Example: "Disconnected from : COM3 with the Baud-Rate 9600".
        /// </summary>
        private void AddLogEvent(bool isConnection = false, bool isDisconnection = false, bool isReconnection = false)
        {
            IDeviceProp deviceProp = null;
            string connectionString = string.Empty;

            if (isConnection)
            {
                connectionString = "Connected to ";
                deviceProp = CurrentDevice.DeviceProperties;
            }
            else if (isDisconnection)
            {
                connectionString = "Disconnected from ";
                deviceProp = LastDevice.DeviceProperties;
            }
            else if (isReconnection)
            {
                connectionString = "Reconnecting to ";
                deviceProp = LastDevice.DeviceProperties;
            }

            if (!String.IsNullOrEmpty(connectionString) && !String.IsNullOrWhiteSpace(connectionString))
            {
                string description = String.Format("{0}: ", connectionString) + GetDevicePropertiesDescription(deviceProp);

                Add2FriendlyLogger(new CrossPlatform.Services.FriendlyLogger.EventEntry(description, DateTime.Now)
                {
                    IsConnection = isConnection,
                    IsDisconnection = isDisconnection,
                    IsReconnection = isReconnection,
                });
            }
        }

        /// <summary>
        /// Builds table rows from the entries carried by the event, through the dispatcher.
        /// </summary>
        private void FireOnAddTableDeviceEvent(object a, AddTableDeviceEvent e)
        {
            SynchronizeDispatcher.BeginInvokeDispatcher(() =>
            {
                CreateDevicesTable(e.Devices);
            });
        }

        /// <summary>
        /// Outside multi-model mode it disconnects fully, logs the error and, after the user
        /// dismisses the message, starts reconnecting to LastDevice. In multi-model mode it
        /// disconnects with IsMultiModelMode false and AvoidSwitching true and does not reconnect.
        /// An empty error message falls back to TestMessageFail.
        /// </summary>
        void FireOnDeviceNotResponse(object sender, VirtualControlPanel.DeviceAccess.Events.FatalErrorEvent e)
        {
            GUILogger.LogToFile("Invoke FireOnDeviceNotResponse method on Device table");

            SynchronizeDispatcher.InvokeDispatcher(async () =>
            {
                if (IsMultModelOn)
                {
                    // These disconnection arguments are used only while multi-model mode is on.
                    FullDisconnection(Device.Key, IsMultiModelMode: false, AvoidSwitching: true);
                }
                else
                {
                    FullDisconnection(Device.Key);
                }

                string errorMessage = string.Empty;

                if (!String.IsNullOrEmpty(e.Message))
                {
                    errorMessage = e.Message;
                }
                else
                {
                    errorMessage = UserDialogMessages.TestMessageFail;
                }

                // The entry is flagged as a timeout so the log marks it as such.
                Add2FriendlyLogger(new CrossPlatform.Services.FriendlyLogger.EventEntry(errorMessage, DateTime.Now) { IsTimeout = true });

                UpdateTableButtonEnabledState(true);
                await NotifyErrorMessageAsync(errorMessage);

                if (!IsMultModelOn)
                {
                    BaseTabViewModel.ProgressBarState(EBackgroundStatus.Reconnect);
                    StartReconnect(LastDevice);
                }
            });
        }

        /// <summary>
        /// Handles the device reporting a GEN response during an SCPI session. It disconnects the
        /// same way as after a fatal error but never reconnects; the user gets the
        /// SCPISessionDetectGENResponse message instead.
        /// </summary>
        void FireOnLanguageChangedEvent(object sender, VirtualControlPanel.DeviceAccess.Events.LanguageChangedEvent e)
        {
            GUILogger.LogToFile("Invoke FireOnLanguageChangedEvent method on Device table");

            // unsubscribe once this change has been made, to not let many
            // LanguageChanegd events to be fired.
            Device.Programming.LanguageChangedEvent -= FireOnLanguageChangedEvent;

            SynchronizeDispatcher.InvokeDispatcher(async () =>
            {
                if (IsMultModelOn)
                {
                    FullDisconnection(Device.Key, IsMultiModelMode: false, AvoidSwitching: true);
                }
                else
                {
                    FullDisconnection(Device.Key);
                }

                string errorMessage = UserDialogMessages.SCPISessionDetectGENResponse;

                Add2FriendlyLogger(new CrossPlatform.Services.FriendlyLogger.EventEntry(errorMessage, DateTime.Now) { IsTimeout = true });

                UpdateTableButtonEnabledState(true);
                await NotifyErrorMessageAsync(errorMessage);
            });
        }

        /// <summary>
        /// Every add or remove refreshes the badge. The buttons stay disabled while any main device
        /// access exists.
        /// </summary>
        void FireOnAvailableDevicesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RefreshBadged();

            bool areThereDevices = AccessHelper.GetMainDeviceAccess() is not null;
            UpdateTableButtonEnabledState(!areThereDevices);

        }

        /// <summary>
        /// Opens the connection requested from elsewhere without the confirmation dialogs of
        /// ChangeConnectionStateAsync. It switches when a device is current and connects directly
        /// otherwise, then moves the table selection to that row.
        /// </summary>
        private void FireOnOpenMainConnectionEvent(IDevicePropModel deviceProperties)
        {
            if (CurrentDevice != null)
            {
                SwitchMainConnectionTransition(CurrentDevice, deviceProperties);
            }
            else
            {
                StartMainConnectionTransition(deviceProperties);
            }

            SetDeviceSelected(deviceProperties);
        }

        /// <summary>
        /// On success it restores CurrentDevice, the row flag and the Connected mode and finishes
        /// like a normal connection. On failure it returns to Disconnected, re-enables the buttons
        /// and clears the progress state.
        /// </summary>
        private async void FireOnReconnectCompleteEvent(object _, ReconnectCompleteEventArgs e)
        {
            if (Reconnecter != null)
            {
                Reconnecter.ReconnectCompleteEvent -= FireOnReconnectCompleteEvent;
            }

            if (e.Succeeded)
            {
                CurrentDevice = e.DeviceProperties;

                SynchronizeDispatcher.InvokeDispatcher(() => CurrentDevice.ConnectionState = true);

                ConnectionMode = EConnectionStatus.Connected;

                await DeviceReadyToUseAsync(e.Manager);
            }
            else
            {
                ConnectionMode = EConnectionStatus.Disconnected;

                UpdateTableButtonEnabledState(true);
                BaseTabViewModel.ProgressBarState(EBackgroundStatus.None);
            }
        }

        private void FireOnScanningStateChangeEvent(bool state)
        {
            // While scanning, the row checkboxes and the table buttons are disabled; both are
            // re-enabled when scanning ends.
            IsScanningOn = state;
            TableEntriesEnable(!IsScanningOn);
            UpdateTableButtonEnabledState(!IsScanningOn);
        }

        /// <summary>
        /// Clears the multi-model flag of every row in the current device's multidrop, then
        /// republishes the list. CurrentDevice must be set when this event arrives.
        /// </summary>
        private void FireOnRemoveMainConnectionFromMultiModelEvent(bool _)
        {
            foreach (IDevicePropModel device in AvailableDevices)
            {
                if (ProductResolver.IsTheSameMultiDrop(device.DeviceProperties, CurrentDevice.DeviceProperties))
                {
                    device.Add2MultiModel = false;
                }
            }

            UpdateMultiModelDevices(AvailableDevices);
        }

        private void FireOnSystErrorEvent(object sender, VirtualControlPanel.DeviceAccess.Events.SystErrorEvent e)
        {
            // System error messages from the device are logged as error entries.
            Add2FriendlyLogger(new CrossPlatform.Services.FriendlyLogger.ErrorEntry(e.Message, DateTime.Now));
        }

        private void FireOnSendSetMessageEvent(object sender, VirtualControlPanel.DeviceAccess.Events.SendSetMessageEvent e)
        {
            // Every set command sent to the device is logged with its write time.
            Add2FriendlyLogger(new CrossPlatform.Services.FriendlyLogger.SetEntry(e.SetMessage, e.WriteTime));
        }

        private void FireOnSendQueryMessageEvent(object sender, VirtualControlPanel.DeviceAccess.Events.SendQueryMessageEvent e)
        {
            // Every query is logged with its answer and both the write and read times.
            Add2FriendlyLogger(new CrossPlatform.Services.FriendlyLogger.QueryEntry(e.QueryMessage, e.QueryAnswer, e.WriteTime, e.ReadTime));
        }

        private void FireOnMultiModelStateEvent(bool state)
        {
            // Only records the mode; the fatal-error and language-change handlers read it.
            IsMultModelOn = state;
        }

        private void PublishMultiModelDevicesEvent(MultiModelDevicesEvent e)
        {
            // Nothing is raised when no handler is attached.
            UserAddMultiModelUnitEvent?.Invoke(this, e);
        }

        private void PublishConnectionEvent()
        {
            // Published after a successful connection; this view model's own
            // FireOnConnectionChange then logs the connection and disables the table buttons.
            ConnectionStatusEventArgs eventArgs = new ConnectionStatusEventArgs(true, false, false);

            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Publish(eventArgs);
        }

        private static void PublishStopScanningEvent()
        {
            // Asks the scanner to stop; TryStopScanningAsync's caller waits for the confirming
            // state change.
            EventsManager.Instance.eventHanlder.GetEvent<StopScanningEvent>().Publish(true);
        }

        #endregion

        /// <summary>
        /// The base initialization runs first, then the events are wired once and the flags reset,
        /// leaving the table buttons disabled until a connection or scanning event updates them.
        /// </summary>
        public async override Task InitializeViewModel()
        {
            await base.InitializeViewModel();

            //one time wire up events
            WireUpEvents();

            //other initializations
            InitializeClass();
        }
    }
}
