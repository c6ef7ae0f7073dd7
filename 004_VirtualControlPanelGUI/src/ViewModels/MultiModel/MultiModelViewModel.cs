/*
 * Manages the Multi-Model tab: it keeps the devices the user marked in the devices table, asks
 * AccessHelper to force open a channel for each, and records which devices sit behind each
 * returned channel key. While the tab is active it builds and connects one unit view model per
 * marked device and groups the units into families that share a multi-drop. A devices-table event
 * replaces AvailableDevicesProp and reconciles channels, releasing those no longer needed before
 * opening the new ones. Activation clears Units, creates units, then starts family sync.
 * Deactivation, shutdown or a switch to the main connection stop sync, remove each unit's device
 * access and clear Units, which also empties DevicesFamilies through the collection-changed
 * handler.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.ExtensionMethods;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.Models.MultiModel;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.InitialSettings;
using VirtualControlPanel.Products;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel
{
    internal class MultiModelViewModel : ConstantBaseViewModel
    {
        private const string Name = "Multi-Model";
        /// <summary>
        /// Set when a unit asks to use the main connection, so the deactivation path skips its own
        /// main-connection check; reset after each deactivation and in InitializeViewModel.
        /// </summary>
        private bool IsMainConnectionExit = false;
        /// <summary>
        /// Mirrors the last tab activation state and only decides whether the lost-communication
        /// message offers the Reconnect hint.
        /// </summary>
        private bool IsActive = false;
        private ObservableCollection<BaseDCUnitViewModel> units;
        /// <summary>
        /// Groups of units whose first member shares a multi-drop with every other member; kept in
        /// step with Units by UnitsCollectionChanged and used to start and stop data sync.
        /// </summary>
        public List<DevicesFamily> DevicesFamilies= new List<DevicesFamily>();
        /// <summary>
        /// Maps each channel key returned by AccessHelper.ForceOpen to the device entries opened
        /// through it, so a channel shutdown can reach all of its devices.
        /// </summary>
        private IDictionary<Guid, IList<IDevicePropModel>> OpenedChannelsDevices = new Dictionary<Guid, IList<IDevicePropModel>>();
        /// <summary>
        /// The current selection from the devices table; CreateUnits builds one unit per entry, in
        /// list order.
        /// </summary>
        private List<IDevicePropModel> AvailableDevicesProp = new List<IDevicePropModel>();

        public MultiModelViewModel() : base()
        {
            TabName = Name;
            // The handler subscribed here replaces the selection and reconciles channels each time
            // the user changes which devices belong in the Multi-Model.
            var devicesTabVM = BootstrapCore.ContainerManager.Resolve<DevicesTableViewModel>();
            devicesTabVM.UserAddMultiModelUnitEvent += FireOnMultiModelDevicesEvent;
            // Subscribing once here lets every later Add, Remove and Clear on Units keep
            // DevicesFamilies in step.
            Units.CollectionChanged += UnitsCollectionChanged;
        }

        public ObservableCollection<BaseDCUnitViewModel> Units
        {
            get
            {
                if (units == null)
                {
                    units = new ObservableCollection<BaseDCUnitViewModel>();
                }
                return units;
            }
        }

        /// <summary>
        /// Units are created and connected one at a time; the Connect result is not checked, so a
        /// unit is added even when it reports a failed connection. Any exception is replaced by a
        /// generic one, which ends the loop and leaves later entries without units.
        /// </summary>
        private async Task CreateUnits()
        {
            foreach (IDevicePropModel Properties in AvailableDevicesProp)
            {
                BaseDCUnitViewModel multiModelUnitViewModel = null;
                try
                {
                    multiModelUnitViewModel = MultiModelHelper.CreateUnit(Properties);
                    await ConnectUnit(multiModelUnitViewModel);
                    multiModelUnitViewModel.UnitStatusEvent += FireOnUnitStatusEvent;
                    // Adding to Units raises CollectionChanged, which files the new unit into a
                    // family before StartFamilySync runs.
                    Units.Add(multiModelUnitViewModel);
                }
                catch
                {
                    throw new Exception("AddDeviceExecute in MultiModelViewModel");
                }
                multiModelUnitViewModel = null;
            }
        }

        private async Task StartMultiModel()
        {
            // Clearing first keeps a repeated activation from adding a second set of units.
            InitializeMultiModel();
            await CreateUnits();
            StartFamilySync();
        }

        private void StartFamilySync()
        {
            DevicesFamilies.ForEach(family => family.Units.ForEach(unit=> unit.StartSyncData()));
        }
        /// <summary>
        /// Despite its name it only asks every unit in every family to stop syncing; it does not
        /// wait for anything to finish.
        /// </summary>
        private void CheckAllThreadsClosed()
        {
            DevicesFamilies.ForEach(family => family.Units.ForEach(unit => unit.StopSyncData()));
        }

        private void StopMultiModel()
        {
            // Sync is stopped while the families still exist, since the Units.Clear inside
            // InitializeMultiModel resets DevicesFamilies to empty.
            CheckAllThreadsClosed();
            foreach (var unit in Units)
            {
                DisconnectUnit(unit);
            }
            InitializeMultiModel();
        }

        /// <summary>
        /// Only the unit's device access entry is removed; the forced-open channel for its
        /// multi-drop stays open and is handled by the channel methods below.
        /// </summary>
        private void DisconnectUnit(BaseDCUnitViewModel baseUnit)
        {
            //Close Device Access for GetInstance
            if (baseUnit.Manager != null)
            {
                if (!AccessManager.AccessHelper.Remove(baseUnit.Manager.Key))
                {
                }
            }
        }
        private async Task<bool> ConnectUnit(BaseDCUnitViewModel baseUnit)
        {
            return await baseUnit.Connect();
        }

        private void CloseUnit(BaseDCUnitViewModel senderVM)
        {
            // Removal runs on the dispatcher because Units is bound to the view; it also drops the
            // unit from its family through UnitsCollectionChanged.
            SynchronizeDispatcher.InvokeDispatcher(()=> Units.Remove(senderVM));
            DisconnectUnit(senderVM);
            // The entry must leave AvailableDevicesProp before the check below, otherwise it would
            // match itself and its channel would never be released.
            AvailableDevicesProp.Remove(senderVM.DevicePropertiesExtended);
            RemoveUnUsedChannels(senderVM.DevicePropertiesExtended);
            senderVM.DevicePropertiesExtended.Add2MultiModel = false;
        }

        private void InitializeMultiModel()
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                // Status is reset before Clear so units leave in a neutral state; Clear raises a
                // Reset, which empties DevicesFamilies.
                Units.ForEach(unit => unit.Status = EUnitStatus.None);
                Units.Clear();
            });
        }

        public override Task InitializeViewModel()
        {
            IsMainConnectionExit = false;
            return base.InitializeViewModel();
        }
        private void AddNewChannels(IEnumerable<IDevicePropModel> exDeviceProps)
        {
            foreach (var newExDeviceProp in exDeviceProps)
            {
                ForceOpen(newExDeviceProp);
            }
        }

        /// <summary>
        /// Empties AvailableDevicesProp entry by entry, releasing the channel of any old entry
        /// whose multi-drop matches neither a new entry nor an old entry still waiting in the list.
        /// Walking backwards lets Remove run without shifting the indexes still to visit.
        /// </summary>
        private void RemoveUnUsedChannels(IEnumerable<IDevicePropModel> newExDeviceProps)
        {
            for (int i = AvailableDevicesProp.Count() - 1; i >= 0; i--)
            {
                IDevicePropModel availableExDeviceProp = AvailableDevicesProp[i];
                bool isDeviceExist = false;
                foreach (var newExDeviceProp in newExDeviceProps)
                {
                    if (ProductResolver.IsTheSameMultiDrop(newExDeviceProp.DeviceProperties, availableExDeviceProp.DeviceProperties))
                    {
                        isDeviceExist = true;
                        break;
                    }
                }
                if (!isDeviceExist)
                {
                    bool isChannelExistInSomeDevices = false;
                    // Entries above i have already been removed, so this only compares with
                    // lower-index entries still in the list. Example: old [A, B] on one
                    // multi-drop, no new devices: at i=1, B matches A, so nothing is released and
                    // B is removed; at i=0, A is alone, its channel is released and A is removed,
                    // so the channel is released once.
                    for (int j = AvailableDevicesProp.Count() - 1; j >= 0; j--)
                    {
                        if (j != i)
                        {
                            if (ProductResolver.IsTheSameMultiDrop(AvailableDevicesProp[j].DeviceProperties, availableExDeviceProp.DeviceProperties))
                            {
                                isChannelExistInSomeDevices = true;
                                break;
                            }
                        }
                    }
                    if (!isChannelExistInSomeDevices)
                    {
                        ReleaseForceOpen(availableExDeviceProp);
                    }
                }
                AvailableDevicesProp.Remove(availableExDeviceProp);
            }
        }

        /// <summary>
        /// Releases the removed entry's channel only when no remaining selected entry shares its
        /// multi-drop.
        /// </summary>
        private void RemoveUnUsedChannels(IDevicePropModel removedExDeviceProp)
        {
            bool isDeviceExist = false;
            foreach (var availableExDeviceProp in AvailableDevicesProp)
            {
                if (ProductResolver.IsTheSameMultiDrop(removedExDeviceProp.DeviceProperties, availableExDeviceProp.DeviceProperties))
                {
                    isDeviceExist = true;
                    break;
                }
            }
            if (!isDeviceExist)
            {
                ReleaseForceOpen(removedExDeviceProp);
            }
        }

        /// <summary>
        /// Called by AccessHelper when a forced-open channel shuts down; only channels tracked in
        /// OpenedChannelsDevices are handled.
        /// </summary>
        private void FireOnChannelShutDownEvent(object sender, ChannelShutDownEventArgs e)
        {
            if (OpenedChannelsDevices.ContainsKey(e.Key))
            {
                foreach (var device in OpenedChannelsDevices[e.Key])
                {
                    device.Add2MultiModel = false;
                }
                var device1 = OpenedChannelsDevices[e.Key].FirstOrDefault();
                // Only the first device's command runs, after every device on the channel has been
                // unmarked, so a single update covers them all.
                device1.UpdateMultiModelCommand.Execute(null);//Closes All same devices
                // GetResource may return null, which concatenates as an empty string.
                String err = "The communication with " + GetResource(device1) + " was lost, all the related units were removed from the Multi-Model.";
                if (IsActive)
                {
                    err += Environment.NewLine + "Pressing 'Reconnect' will remark the specified device in the devices table and will display the device in the Multi-Model";
                }
                NotifyErrorMessage(err);
            }
        }

        /// <summary>
        /// Picks the connection identifier shown to the user by concrete type: IP for LAN and
        /// Modbus, COM port for RS and USB, the resource for IEEE and the interface for EtherCAT;
        /// any other type gives null.
        /// </summary>
        private string GetResource(IDevicePropModel exDeviceProp)
        {
            if (exDeviceProp is LANDeviceExtendedUnit lanDevice)
            {
                return lanDevice.IP;
            }
            if (exDeviceProp is RSDeviceExtendedUnit rsDevice)
            {
                return rsDevice.COMPort;
            }
            if (exDeviceProp is USBDeviceExtendedUnit usbDevice)
            {
                return usbDevice.COMPort;
            }
            if (exDeviceProp is ModbusDeviceExtendedUnit modbusDevice)
            {
                return modbusDevice.IP;
            }
            if (exDeviceProp is IEEEDeviceExtendedUnit IEEEDevice)
            {
                return IEEEDevice.Resource;
            }
            if (exDeviceProp is EtherCATDeviceExtendedUnit etherCATDevice)
            {
                return etherCATDevice.EtherCATInterface;
            }
            return null;
        }
        private void ForceOpen(IDevicePropModel addExDeviceProp)
        {
            Guid newChannelKey = AccessHelper.ForceOpen(addExDeviceProp.DeviceProperties, FireOnChannelShutDownEvent );
            // An empty key means the channel could not be opened, so the device is unmarked
            // instead of tracked.
            if (newChannelKey != Guid.Empty)
            {
                if (OpenedChannelsDevices.ContainsKey(newChannelKey))
                {
                    var exDevices = OpenedChannelsDevices[newChannelKey];
                    // The Contains check keeps a device from being listed twice when it is opened
                    // again on a key already in the dictionary.
                    if (!OpenedChannelsDevices[newChannelKey].Contains(addExDeviceProp))
                    {
                        exDevices.Add(addExDeviceProp);
                    }
                }
                else
                {
                    OpenedChannelsDevices.Add(newChannelKey, new List<IDevicePropModel> { addExDeviceProp });
                }
            }
            else
            {
                addExDeviceProp.Add2MultiModel = false;
                NotifyErrorMessage("Failed to communicate with the device, please check the connection.");
            }
        }

        /// <summary>
        /// Finds the first channel listing this exact object by reference, releases it and drops
        /// the whole entry, including any other devices listed under that key.
        /// </summary>
        private void ReleaseForceOpen(IDevicePropModel removedExDeviceProp)
        {
            Guid key = Guid.Empty;
            foreach (var channel in OpenedChannelsDevices)
            {
                if (channel.Value.Any(device => device == removedExDeviceProp))
                {
                    key = channel.Key;
                    break;
                }
            }
            if (key != Guid.Empty)
            {
                AccessHelper.ReleaseForceOpen(key);
                OpenedChannelsDevices.Remove(key);
            }
        }

        private void FireOnMultiModelDevicesEvent(object sender, MultiModelDevicesEvent e)
        {
            // The old selection is reconciled against the new one before being replaced; this call
            // already leaves AvailableDevicesProp empty, and Clear ensures it.
            RemoveUnUsedChannels(e.Devices);
            AvailableDevicesProp.Clear();
            AvailableDevicesProp.AddRange(e.Devices);
            // Channels are opened only after the new list is in place, so a failed open unmarks
            // the device but leaves it in AvailableDevicesProp.
            AddNewChannels(e.Devices);
        }
        private void HandleRequest(BaseDCUnitViewModel baseUnitView, UnitStatusEventArgs e)
        {
            try
            {
                // Flags are checked in order, so Close wins over Reconnected, and Reconnected over
                // UseMainConnecion.
                if (e.Close)
                {
                    CloseUnit(baseUnitView);
                }
                else if (e.Reconnected)
                {
                    // Re-marking the device and running its command puts it back into the
                    // devices-table selection, which raises the event that rebuilds the selection
                    // and channels.
                    baseUnitView.DevicePropertiesExtended.Add2MultiModel = true;
                    baseUnitView.DevicePropertiesExtended.UpdateMultiModelCommand.Execute(null);
                }
                else if (e.UseMainConnecion)
                {
                    // The flag is set before StopMultiModel so the later tab deactivation does not
                    // try to restore background queries or refuse the switch.
                    IsMainConnectionExit = true;
                    StopMultiModel();
                    EventsManager.Instance.eventHanlder.GetEvent<OpenMainConnectionEvent>().Publish(baseUnitView.DevicePropertiesExtended);
                }
            }
            catch
            {
                throw new Exception("FireOnUnitStatusEvent in MultiModelViewModel");
            }
        }

        private void FireOnUnitStatusEvent(object sender, UnitStatusEventArgs e)
        {
            if (sender is BaseDCUnitViewModel baseUnitView)
            {
                HandleRequest(baseUnitView, e);
            }
        }

        private void UnitsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        if (item is BaseDCUnitViewModel unit)
                        {
                            // hasFamily stays true when no existing family matched, which is when
                            // a new family is created.
                            bool hasFamily = true;
                            for (int i = 0; i < DevicesFamilies.Count(); i++)
                            {
                                var devicesFamily = DevicesFamilies.ElementAt(i);
                                var units = devicesFamily.Units;
                                // Empty families are skipped, and each unit joins only the first
                                // matching family.
                                if (units.Count() > 0 && ProductResolver.IsTheSameMultiDrop(units.First().DeviceProperties, unit.DeviceProperties))
                                {
                                    units.Add(unit);
                                    hasFamily = false;
                                    break;
                                }
                            }
                            if (hasFamily)
                            {
                                var family = new DevicesFamily(new List<BaseDCUnitViewModel> { unit })
                                {
                                    DeviceProperties = unit.DeviceProperties
                                };
                                DevicesFamilies.Add(family);
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        if (item is BaseDCUnitViewModel unit)
                        {
                            // A unit belongs to at most one family here, so the loop stops at the
                            // first family containing it and drops that family once it is empty.
                            for (int i = DevicesFamilies.Count() - 1; i >= 0; i--)
                            {
                                var devicesFamily = DevicesFamilies.ElementAt(i);
                                var units = devicesFamily.Units;
                                if (units.Contains(unit))
                                {
                                    units.Remove(unit);
                                    if (units.Count() == 0)
                                    {
                                        DevicesFamilies.Remove(devicesFamily);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Units.Clear raises Reset without OldItems, so all families are dropped at
                    // once.
                    DevicesFamilies.Clear();
                    break;
            }
        }

        protected override void FireOnShutDown(bool a)
        {
            base.FireOnShutDown(a);
            // Shutdown stops units the same way as leaving the tab, after the base class has
            // handled its own part.
            StopMultiModel();
        }

        /// <summary>
        /// On activation, background queries are disabled and the progress bar locked while units
        /// are created, then unlocked, also when creating a unit throws.
        /// </summary>
        public override async Task OnActivatedChanged(object sender, TabStateEvent e)
        {
            await base.OnActivatedChanged(sender, e);

            if (e.IsActive)
            {
                GUILogger.LogToFile("Starting Multi-Model");
                // Other listeners learn the Multi-Model is starting before any unit is created.
                PublishMultiModelStateEvent(true);
                ProgressBarState(EBackgroundStatus.InitializeMM);
                BackgroundQueriesEnable(false);
                try
                {
                    await StartMultiModel();
                }
                finally
                {
                    ProgressBarState(EBackgroundStatus.None);
                }
            }
            else
            {
                GUILogger.LogToFile("Exiting Multi-Model");
                // When the exit came from a unit's main-connection request, StopMultiModel already
                // ran in HandleRequest and the main connection is being opened elsewhere, so only
                // the stop is repeated.
                if (!IsMainConnectionExit)
                {
                    ProgressBarState(EBackgroundStatus.InitializeMM);
                    StopMultiModel();
                    // After leaving, background queries resume only if the main device access is
                    // still active; if there is no main access at all, queries stay disabled.
                    var mainConnection = AccessHelper.GetMainDeviceAccess();
                    if(mainConnection != null)
                    {
                        if(AccessHelper.ActiveConnection(mainConnection.Key))
                        {
                            BackgroundQueriesEnable(true);
                        }
                        else
                        {
                            FullDisconnection(Device.Key, true, false);
                            // Refusing the tab change tells the caller the switch should not go
                            // ahead after the full disconnection.
                            e.Refuse = true;
                        }
                    }
                    ProgressBarState(EBackgroundStatus.None);
                }
                else
                {
                    StopMultiModel();
                }
                IsMainConnectionExit = false;
                PublishMultiModelStateEvent(false);
            }

            // Set only after the whole transition, so a channel shutdown during start or stop
            // still sees the previous state.
            IsActive = e.IsActive;
        }

        private void PublishMultiModelStateEvent(bool state)
        {
            EventsManager.Instance.eventHanlder.GetEvent<MultiModelStateEvent>().Publish(state);
        }

    }
}
