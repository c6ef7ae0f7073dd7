/*
 * Shows a device's fault, status, event and status-byte registers in a flyout of the main window
 * and refreshes them while the flyout is visible. Initialize finds the flyout and hooks its open
 * and close events, which call Show and Hide to start and stop a two-second thread-pool timer.
 * Each tick sends register queries, and each reply callback parses the answer into its IRegister
 * and copies the bit states into the matching RegisterModel row. On connect,
 * FireOnConnectionChange picks register implementations for the product series and command
 * language and rebuilds the rows; on disconnect it clears them. The register fields and Registers
 * collection are shared by the connection handler, the timer and the reply callbacks.
 */
using MahApps.Metro.Controls;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Helpers;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Models.RegisterTree;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.GUI.ViewModels.RegisterTree {
    internal class RegisterTreeViewModel : ConstantBaseViewModel, IRegisterTree, IConstant {

        /// <summary>
        /// Each colour is handed to every cell of its register row as the colour for a set bit.
        /// </summary>
        private const string FaultRegisterCellOnColor = "Red";
        private const string StatusRegisterCellOnColor = "Green";
        private const string EventRegisterCellOnColor = "Yellow";
        private const string ByteRegisterCellOnColor = "Blue";

        /// <summary>
        /// These names are the keys the reply callbacks use to find their row in Registers, so a
        /// row only updates if it was created under the same name.
        /// </summary>
        private const string FaultRegisterName = "Fault Register";
        private const string StatusRegisterName = "Status Register";
        private const string EventRegisterName = "Event Register";
        private const string StatusByteRegisterName = "Byte Register";


        /// <summary>
        /// Found by name in Initialize; every other member that touches it assumes Initialize
        /// already ran on the UI thread.
        /// </summary>
        private Flyout flyout;

        public RegisterTreeViewModel() {

        }

        /// <summary>
        /// Null whenever polling is stopped; StartSyncData creates it and StopSyncData disposes and
        /// clears it.
        /// </summary>
        private Timer? RoutineInterval;

        /// <summary>
        /// Polling period in milliseconds, used as the timer's period with a due time of zero, so
        /// the first query round fires right away.
        /// </summary>
        private int TimerInterval = 2000;

        /// <summary>
        /// Shows or hides the register-tree icon; supplied by Initialize and called by the on, off
        /// and stop-queries paths.
        /// </summary>
        public Action<bool> ShowIcon { private get; set; }

        /// <summary>
        /// Each field is null when the connected device or language has no such register, and the
        /// matching reply callback then does nothing.
        /// </summary>
        private IRegister FaultRegister;
        private IRegister StatusRegister;
        private IRegister EventRegister;
        private IRegister StatusByteRegister;

        private ObservableCollection<RegisterModel> registers;

        /// <inheritdoc/>
        public ObservableCollection<RegisterModel> Registers {
            // Created on first read, so bindings and callers never see a null collection.
            get {
                if (registers == null) {
                    registers = new ObservableCollection<RegisterModel>();
                }
                return registers;
            }
        }

        /// <inheritdoc/>
        public bool IsOpened() {
            return flyout.IsOpen;
        }

        public void ToggleVisibilityState() {
            flyout.IsOpen = !flyout.IsOpen;
        }

        /// <inheritdoc/>
        public void Initialize(Action<bool> showIcon) {
            // Runs on the UI dispatcher because it reads the main window and the flyout. Any
            // exception, a missing flyout included, is logged rather than passed on.
            SynchronizeDispatcher.InvokeDispatcher(() => {
                try {
                    if (System.Windows.Application.Current.MainWindow is MahApps.Metro.Controls.MetroWindow window) {
                        // Only a flyout named "registerTree" is used; SingleOrDefault throws if
                        // the window has two with that name.
                        flyout = window.Flyouts?.Items.Cast<Flyout>().Where(item => item.Name == "registerTree").SingleOrDefault();
                        flyout.ClosingFinished += RegisterTreeClosingFinished;
                        flyout.OpeningFinished += RegisterTreeOpeningFinished;
                    }
                    this.ShowIcon = showIcon;
                    // Starts hidden with the icon off until a connection turns it on.
                    SetRegisterTreeOff();
                } catch (Exception e) {
                    GUILogger.LogToFile(e, "Failed to initialize register tree:");
                }
            });
        }

        public override async Task InitializeViewModel() {
            await base.InitializeViewModel();
            // Lets other parts of the program pause polling by publishing AskStopQueriesEvent,
            // handled by FireOnAskStopQueriesEvent.
            EventsManager.Instance.eventHanlder.GetEvent<AskStopQueriesEvent>().Subscribe(FireOnAskStopQueriesEvent);
        }

        private void InitializeRegisters(ESeries series, ELanguage language) {
            // Old rows are dropped first, so a reconnect to a different device never keeps stale
            // rows.
            Registers.Clear();
            if (language == ELanguage.SCPI || language == ELanguage.SCPI || language == ELanguage.SCPI) {
                switch (series) {
                    case ESeries.Genesys:
                        FaultRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.SCPI.GenesysSCPIFaultRegister();
                        StatusRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.SCPI.GenesysSCPIStatusRegister();
                        EventRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.EventRegister.SCPI.GenesysSCPIEventRegister();
                        StatusByteRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.ByteRegister.SCPI.GenesysSCPIByteRegister();
                        break;
                    case ESeries.GenesysPlusDC:
                        FaultRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.SCPI.GenesysPlusSCPIFaultRegister();
                        StatusRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.SCPI.GenesysPlusSCPIStatusRegister();
                        EventRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.EventRegister.SCPI.GenesysPlusSCPIEventRegister();
                        StatusByteRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.ByteRegister.SCPI.GenesysPlusSCPIByteRegister();
                        break;
                    // No registers are created for this series, and since the connection handler
                    // nulls all four fields first, no rows are added.
                    case ESeries.GenesysPlusAC:
                        break;
                    case ESeries.ZPlus:
                        FaultRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.SCPI.ZPlusSCPIFaultRegister();
                        StatusRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.SCPI.ZPlusSCPIStatusRegister();
                        EventRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.EventRegister.SCPI.ZPlusSCPIEventRegister();
                        StatusByteRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.ByteRegister.SCPI.ZPlusSCPIByteRegister();
                        break;
                }
            } else if (language == ELanguage.GEN) {
                switch (series) {
                    case ESeries.Genesys:
                        FaultRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN.GenesysGENFaultRegister();
                        StatusRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.GEN.GenesysGENStatusRegister();
                        EventRegister = null;
                        StatusByteRegister = null;
                        break;
                    case ESeries.GenesysPlusDC:
                        FaultRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN.GenesysPlusGENFaultRegister();
                        StatusRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.GEN.GenesysPlusGENStatusRegister();
                        EventRegister = null;
                        StatusByteRegister = null;
                        break;
                    case ESeries.GenesysPlusAC:
                        break;
                    case ESeries.ZPlus:
                        FaultRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN.ZPlusGENFaultRegister();
                        StatusRegister = new VirtualControlPanel.CrossPlatform.Models.RegisterTree.StatusRegister.GEN.ZPlusGENStatusRegister();
                        EventRegister = null;
                        StatusByteRegister = null;
                        break;
                }
            }

            // Rows start with null Cells; UpdateRegisterCells fills them on the first reply for
            // that register.
            if (FaultRegister != null) {
                Registers.Add(CreateRegisterModel(FaultRegisterName, FaultRegisterCellOnColor));
            }

            if (StatusRegister != null) {
                Registers.Add(CreateRegisterModel(StatusRegisterName, StatusRegisterCellOnColor));
            }

            if (EventRegister != null) {
                Registers.Add(CreateRegisterModel(StatusByteRegisterName, ByteRegisterCellOnColor));
            }

            if (StatusByteRegister != null) {
                Registers.Add(CreateRegisterModel(EventRegisterName, EventRegisterCellOnColor));
            }
        }

        private void SetRegisterTreeOff() {
            SynchronizeDispatcher.InvokeDispatcher(() => {
                ShowIcon(false);
                Hide();
            });
        }

        private void SetRegisterTreeOn() {
            SynchronizeDispatcher.InvokeDispatcher(() => {
                ShowIcon(true);
            });
        }

        private RegisterModel CreateRegisterModel(string name, string color) {
            return new RegisterModel(name, color);
        }

        private void UpdateRegisterCells(IRegister register, string name) {
            // Finds the row by display name; SingleOrDefault throws if two rows share a name, and
            // returns null if none does, in which case the reply is ignored.
            RegisterModel? registerModel = Registers.Where(registerModel => registerModel.Name == name).SingleOrDefault();
            if (registerModel != null) {
                // First reply for this row: builds the cell models in register order, with a blank
                // model for each null slot so positions still line up with bit positions.
                if (registerModel.Cells == null) {
                    ObservableCollection<AddressDataModel> observableCells = new ObservableCollection<AddressDataModel>();
                    foreach (AddressData cell in register.Cells) {
                        if (cell != null) {
                            observableCells.Add(new AddressDataModel(cell.Name, cell.State, registerModel.CellOnColor));
                        } else {
                            observableCells.Add(new AddressDataModel());
                        }
                    }
                    registerModel.Cells = observableCells;
                } else {
                    // Later replies update states in place by cell name rather than rebuilding, so
                    // bound views keep their cell objects; nulls and names with no model are
                    // skipped.
                    foreach (AddressData cell in register.Cells) {
                        if (cell != null) {
                            AddressDataModel? model = registerModel.Cells.Where(cellModel => cellModel.Name == cell.Name).SingleOrDefault();
                            model?.SetState(cell.State);
                        }
                    }
                }
            }
        }

        private bool IsGENLanguage() {
            // Asked each tick rather than cached, so it follows the language the device reports
            // now.
            return Device.Programming.GetLanguage() == ELanguage.GEN;
        }

        /// <summary>
        /// Runs on a thread-pool thread every TimerInterval ms. It only sends the queries; the
        /// results arrive later through the callbacks in MessageOptions. A non-IDCProgramming
        /// device is not polled.
        /// </summary>
        private void OnUpdateRegistersElapced(object? state) {
            if (Device.Programming is IDCProgramming programming) {
                programming.QuerySTATusQUEStionableCONDition(new MessageOptions(QuerySTATusQUEStionableCONDitionCallback));
                programming.QuerySTATusOPERationCONDition(new MessageOptions(QuerySTATusOPERationCONDitionCallback));
                if (!IsGENLanguage()) {
                    programming.QueryESR(new MessageOptions(QueryESRCallback));
                    programming.QuerySTB(new MessageOptions(QueryQuerySTB));
                }
            }
        }

        /// <summary>
        /// Reply handler for the status-byte query; non-query messages, blank or whitespace-only
        /// answers, and a null register are ignored.
        /// </summary>
        private void QueryQuerySTB(IReceivedMessage? receivedMessage) {
            if (receivedMessage is ReceivedQueryMessage message) {
                string? decodedAnswer = message.GetAnswer();
                if (StatusByteRegister != null && !string.IsNullOrEmpty(decodedAnswer) && !string.IsNullOrWhiteSpace(decodedAnswer)) {
                    StatusByteRegister.UpdateRegister(decodedAnswer);
                    UpdateRegisterCells(StatusByteRegister, StatusByteRegisterName);
                }
            }
        }

        /// <summary>
        /// Reply handler for the questionable-condition query, which feeds the fault register.
        /// </summary>
        private void QuerySTATusQUEStionableCONDitionCallback(IReceivedMessage? receivedMessage) {
            if (receivedMessage is ReceivedQueryMessage message) {
                string? decodedAnswer = message.GetAnswer();
                if (FaultRegister != null && !string.IsNullOrEmpty(decodedAnswer) && !string.IsNullOrWhiteSpace(decodedAnswer)) {
                    FaultRegister.UpdateRegister(decodedAnswer);
                    UpdateRegisterCells(FaultRegister, FaultRegisterName);
                }
            }
        }

        /// <summary>
        /// Reply handler for the operation-condition query, which feeds the status register.
        /// </summary>
        private void QuerySTATusOPERationCONDitionCallback(IReceivedMessage? receivedMessage) {
            if (receivedMessage is ReceivedQueryMessage message) {
                string? decodedAnswer = message.GetAnswer();
                if (StatusRegister != null && !string.IsNullOrEmpty(decodedAnswer) && !string.IsNullOrWhiteSpace(decodedAnswer)) {
                    StatusRegister.UpdateRegister(decodedAnswer);
                    UpdateRegisterCells(StatusRegister, StatusRegisterName);
                }
            }
        }

        /// <summary>
        /// Reply handler for the ESR query, which feeds the event register.
        /// </summary>
        private void QueryESRCallback(IReceivedMessage? receivedMessage) {
            if (receivedMessage is ReceivedQueryMessage message) {
                string? decodedAnswer = message.GetAnswer();
                if (EventRegister != null && !string.IsNullOrEmpty(decodedAnswer) && !string.IsNullOrWhiteSpace(decodedAnswer)) {
                    EventRegister.UpdateRegister(decodedAnswer);
                    UpdateRegisterCells(EventRegister, EventRegisterName);
                }
            }
        }

        /// <summary>
        /// Polling starts only after the opening animation ends, not when the flyout is first asked
        /// to open.
        /// </summary>
        private void RegisterTreeOpeningFinished(object sender, System.Windows.RoutedEventArgs e) {
            Show();
        }

        /// <summary>
        /// Stops polling once the flyout has fully closed.
        /// </summary>
        private void RegisterTreeClosingFinished(object sender, System.Windows.RoutedEventArgs e) {
            Hide();
        }

        /// <inheritdoc/>
        public void Show() {
            SynchronizeDispatcher.InvokeDispatcher(() => {
                // Making the flyout visible and starting the timer happen together on the UI
                // thread, so polling runs only while the flyout can be seen.
                flyout.Visibility = System.Windows.Visibility.Visible;
                StartSyncData();
            });
        }

        /// <inheritdoc/>
        public void Hide() {
            SynchronizeDispatcher.InvokeDispatcher(() => {
                // Collapsing and stopping the timer together means a hidden tree sends no queries.
                flyout.Visibility = System.Windows.Visibility.Collapsed;
                StopSyncData();
            });
        }

        /// <summary>
        /// With state false it closes the flyout if open, hides the icon and stops polling; with
        /// state true it only shows the icon again, and polling resumes the next time the flyout
        /// opens.
        /// </summary>
        private void FireOnAskStopQueriesEvent(bool state) {
            SynchronizeDispatcher.InvokeDispatcher(() => {
                if (!state) {
                    if(IsOpened()) {
                        ToggleVisibilityState();
                    }
                    ShowIcon(false);
                    Hide();
                } else {
                    ShowIcon(true);
                }
            });
        }

        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e) {
            base.FireOnConnectionChange(e);
            // All four registers are nulled before the new ones are chosen, so a series or
            // language with no match leaves none from the last device.
            if (e.IsConnected) {
                FaultRegister = null;
                StatusRegister = null;
                EventRegister = null;
                StatusByteRegister = null;
                if (Device.Product is IDCSeries series) {
                    // The series is read here and captured; the language is read inside the
                    // dispatched call, on the UI thread.
                    ESeries seriesEnum = series.GetSeries();
                    // Rows are rebuilt on the dispatcher because Registers is an
                    // ObservableCollection the view is bound to.
                    SynchronizeDispatcher.InvokeDispatcher(() => InitializeRegisters(seriesEnum, Device.Programming.GetLanguage()));
                }
                // The icon is turned on even when the product is not an IDCSeries and no rows were
                // built.
                SetRegisterTreeOn();
            } else {
                FaultRegister = null;
                StatusRegister = null;
                EventRegister = null;
                StatusByteRegister = null;
                // Clearing the rows and turning the tree off also stops polling, since
                // SetRegisterTreeOff calls Hide.
                SynchronizeDispatcher.InvokeDispatcher(() => Registers.Clear());
                SetRegisterTreeOff();
            }
        }

        private void StopSyncData() {
            if (RoutineInterval != null) {
                // Cancels further ticks before disposing; setting the field to null makes a second
                // call do nothing and lets StartSyncData create a new timer.
                RoutineInterval.Change(Timeout.Infinite, Timeout.Infinite);
                RoutineInterval.Dispose();
                RoutineInterval = null;
            }
        }

        private void StartSyncData() {
            // Due time 0 fires the first tick at once, then every TimerInterval ms (2000 by
            // default) on a thread-pool thread.
            RoutineInterval = new System.Threading.Timer(new TimerCallback(OnUpdateRegistersElapced), null, 0, TimerInterval);
        }
    }
}
