/*
 * Runs the manual device-connection form. The user picks an interface, then fills in the fields
 * that interface needs: a serial port and baud rate, an IP address, a VISA resource, or an
 * EtherCAT network interface and slave address. The connect command then probes the device. Fixed
 * lists are built lazily from enums; device and address lists are refreshed by discovery when
 * their drop-downs open, and results are posted back to the UI dispatcher. Selected indices use -1
 * for "nothing chosen", and InitializeViewModel must run before use because the constructor sets
 * nothing up.
 */
namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    using VirtualControlPanel.AccessManager;
    using VirtualControlPanel.AutoDetection;
    using VirtualControlPanel.AutoDetection.COMPorts;
    using VirtualControlPanel.AutoDetection.EtherCAT;
    using VirtualControlPanel.AutoDetection.VISA;
    using VirtualControlPanel.CoreHelpers.AssemblyDependent;
    using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
    using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
    using VirtualControlPanel.GUI.ViewModels.Base;
    using VirtualControlPanel.Products;
    using VirtualControlPanel.Products.DeviceProperties;
    using VirtualControlPanel.Products.Enums;
    using VirtualControlPanel.Products.Helpers;
    using VirtualControlPanel.Products.Interfaces;
    using VirtualControlPanel.UserMessages;

    using FenleVik.CoreHelpers.UI;
    using FenleVik.WindowsHelpers;

    /// <summary>
    /// View model for entering connection parameters by hand; each interface type enables a
    /// different subset of the form's fields, and EnableConnectButton and TestDeviceAvailable must
    /// agree on that subset.
    /// </summary>
    class ManualConnectionViewModel : BaseConnectionViewModel
    {
        #region Consts

        /// <summary>
        /// Opened through the shell when the GPIB drop-down finds the VISA assemblies unavailable
        /// and the user's dialog answer is false.
        /// </summary>
        private const string NIVisaLink = "https://www.ni.com/en-il/support/downloads/drivers/download.ni-visa.html";
        private const string Name = "ManualConfiguration";
        /// <summary>
        /// Fallback used by GetPortAddress whenever the selected address is missing, not numeric,
        /// or equals IsEmpty.
        /// </summary>
        private const string DefaultPortAddress = "6";
        /// <summary>
        /// Sentinel for every *SelectedIndex field, matching the -1 a WPF selector reports when
        /// nothing is selected; also compared against a parsed port address in GetPortAddress.
        /// </summary>
        private const int IsEmpty = -1;
        private const string SerialCOMPortsTitle = "COM-Port";
        private const string GPIBCOMPortsTitle = "Resources";
        private const string EtherCATDevicesTitle = "Ethernet Interfaces";
        private const string RegularAddressesTitle = "Device Address";
        private const string EtherCATAddressesTitle = "EtherCAT Address";
        private const string RegularDefaultAddressTitle = "Default: 6";
        private const string CantBeEmpty = "Can't be empty.";

        #endregion

        #region Private members

        /// <summary>
        /// The first-hit flags suppress the very first validation call for their field, so an
        /// untouched form opens without errors; except for IsEtherCATAddressesFirstHit, they are
        /// never reset.
        /// </summary>
        private bool DeviceListFirstHit = false;
        private bool BaudRateFirstHit = false;
        /// <summary>
        /// Unlike the other flags this one is armed (set true) each time EtherCAT is selected, and
        /// the next address validation consumes it and clears it again.
        /// </summary>
        private bool IsEtherCATAddressesFirstHit = false;
        private bool LanguageFirstHit = false;
        private bool IPFirstHit = false;
        private bool selectionEnabled = false;
        private string iPAddress;
        private string deviceCategoryTitle;
        private string addressTitle;
        private string defaultAddressTitle;
        private Visibility addressesVisibility;
        private bool addressesListEnabled = false;
        private bool avilableDevicesListEnabled = false;
        private string deviceSelectedItem;

        /// <summary>
        /// These three backing fields are public, yet their properties raise the change
        /// notification only when assigned through the property setters.
        /// </summary>
        public string baudRateSelectedItem;
        public string portAddressSelectedItem;
        public string languageSelectedItem;
        private int interfaceSelectedIndex = IsEmpty;
        private int portAddressSelectedIndex = IsEmpty;
        private int deviceSelectedIndex = IsEmpty;
        private int baudRateSelectedIndex = IsEmpty;
        private int languageSelectedIndex = IsEmpty;

        private ObservableCollection<string> portAddressList;
        private ObservableCollection<string> baudRateList;
        private ObservableCollection<string> availableDevicesList;
        private ObservableCollection<string> interface_;
        private ObservableCollection<string> languageList;
        private bool cnnectButtonIsEnabled = false;

        #endregion

        public ManualConnectionViewModel()
        {

        }

        #region Properties

        /// <summary>
        /// Source enum values for BaudRateList; the conversion back to EBaudRate happens in
        /// TestDeviceAvailable through BaudRateHelper.ConvertStrToEBaudRate.
        /// </summary>
        private IEnumerable<EBaudRate> EBaudRateList
        {
            get
            {
                return BaudRateHelper.GetAllBaudRates();
            }
        }

        /// <summary>
        /// Gates the interface and parameter selectors; turned off while a probe runs or while
        /// connected.
        /// </summary>
        public bool SelectionEnabled
        {
            get
            {
                return selectionEnabled;
            }
            set
            {
                selectionEnabled = value;
                OnPropertyChanged(nameof(SelectionEnabled));
            }
        }

        public string IPAddress
        {
            get
            {
                return iPAddress;
            }
            set
            {
                iPAddress = value;
                OnPropertyChanged(nameof(IPAddress));
            }
        }

        public string DeviceCategoryTitle
        {
            get
            {
                return this.deviceCategoryTitle;
            }
            set
            {
                this.deviceCategoryTitle = value;
                this.OnPropertyChanged(nameof(DeviceCategoryTitle));
            }
        }
        public string AddressesTitle
        {
            get
            {
                return this.addressTitle;
            }
            set
            {
                this.addressTitle = value;
                this.OnPropertyChanged(nameof(AddressesTitle));
            }
        }

        public string DefaultAddressWatermark
        {
            get
            {
                return this.defaultAddressTitle;
            }
            set
            {
                this.defaultAddressTitle = value;
                this.OnPropertyChanged(nameof(DefaultAddressWatermark));
            }
        }

        public Visibility AddressesVisibility
        {
            get
            {
                return this.addressesVisibility;
            }
            set
            {
                this.addressesVisibility = value;
                this.OnPropertyChanged(nameof(AddressesVisibility));
            }
        }

        public bool AddressesListEnabled
        {
            get
            {
                return this.addressesListEnabled;
            }
            set
            {
                this.addressesListEnabled = value;
                this.OnPropertyChanged(nameof(AddressesListEnabled));
            }
        }

        public bool AvilableDevicesListEnabled
        {
            get
            {
                return this.avilableDevicesListEnabled;
            }
            set
            {
                this.avilableDevicesListEnabled = value;
                this.OnPropertyChanged(nameof(AvilableDevicesListEnabled));
            }
        }

        public string DeviceSelectedItem
        {
            get
            {
                return deviceSelectedItem;
            }
            set
            {
                deviceSelectedItem = value;
                OnPropertyChanged(nameof(DeviceSelectedItem));
            }
        }

        public string BaudRateSelectedItem
        {
            get
            {
                return baudRateSelectedItem;
            }
            set
            {
                baudRateSelectedItem = value;
                OnPropertyChanged(nameof(BaudRateSelectedItem));
            }
        }

        public string PortAddressSelectedItem
        {
            get
            {
                return portAddressSelectedItem;
            }
            set
            {
                portAddressSelectedItem = value;
                OnPropertyChanged(nameof(PortAddressSelectedItem));
            }
        }

        public string LanguageSelectedItem
        {
            get
            {
                return languageSelectedItem;
            }
            set
            {
                languageSelectedItem = value;
                OnPropertyChanged(nameof(LanguageSelectedItem));
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; every branch in this class compares it
        /// against Enum.GetName strings of EInterface, with RS entries carrying RSExtension.
        /// </summary>
        public string InterfaceSelectedItem { get; set; }

        /// <summary>
        /// Index twin of InterfaceSelectedItem; IsInterfaceEmpty reads this index, not the item, to
        /// decide whether an interface was chosen.
        /// </summary>
        public int IntefaceSelectedIndex
        {
            get
            {
                return interfaceSelectedIndex;
            }
            set
            {
                interfaceSelectedIndex = value;
                OnPropertyChanged(nameof(IntefaceSelectedIndex));
            }
        }

        public int PortAddressSelectedIndex
        {
            get
            {
                return portAddressSelectedIndex;
            }
            set
            {
                portAddressSelectedIndex = value;
                OnPropertyChanged(nameof(PortAddressSelectedIndex));
            }
        }

        public int DeviceSelectedIndex
        {
            get
            {
                return deviceSelectedIndex;
            }
            set
            {
                deviceSelectedIndex = value;
                OnPropertyChanged(nameof(DeviceSelectedIndex));
            }
        }

        public int BaudRateSelectedIndex
        {
            get
            {
                return baudRateSelectedIndex;
            }
            set
            {
                baudRateSelectedIndex = value;
                OnPropertyChanged(nameof(BaudRateSelectedIndex));
            }
        }

        public int LanguageSelectedIndex
        {
            get
            {
                return languageSelectedIndex;
            }
            set
            {
                languageSelectedIndex = value;
                OnPropertyChanged(nameof(LanguageSelectedIndex));
            }
        }

        public ObservableCollection<string> PortAddressList
        {
            get
            {
                return portAddressList;
            }
            set
            {
                portAddressList = value;
                OnPropertyChanged(nameof(PortAddressList));
            }
        }

        /// <summary>
        /// Built once from the helper's baud rate list, each entry being the enum's integer value
        /// as text; for example, a member whose value is 9600 shows as "9600".
        /// </summary>
        public ObservableCollection<string> BaudRateList
        {
            get
            {
                if (baudRateList == null)
                {
                     baudRateList = new ObservableCollection<string>(EBaudRateList.Select(BaudRate => ((int)BaudRate).ToString()));
                }

                return baudRateList;
            }
        }

        public ObservableCollection<string> AvilableDevicesList
        {
            get
            {
                return availableDevicesList;
            }
            set
            {
                availableDevicesList = value;
                OnPropertyChanged(nameof(AvilableDevicesList));
            }
        }

        /// <summary>
        /// Built once from InterfaceHelper; the RS entry gets RSExtension appended, and
        /// IsRS232Or485 relies on that suffix to recognise it.
        /// </summary>
        public ObservableCollection<string> Interface
        {
            get
            {
                if (interface_ == null)
                {
                    interface_ = new ObservableCollection<string>();

                    foreach (EInterface Interface in InterfaceHelper.GetAllInterfaces())
                    {
                        string stringInterface = Enum.GetName(typeof(EInterface), Interface);
                        if (Interface == EInterface.RS)
                        {
                            stringInterface += RSExtension;
                        }
                        interface_.Add(stringInterface);
                    }
                }

                return interface_;
            }
        }

        /// <summary>
        /// Only SCPI and GEN are offered; InterfaceSelectionChangedExecute searches this list by
        /// name to preselect SCPI.
        /// </summary>
        public ObservableCollection<string> LanguageList
        {
            get
            {
                if (languageList == null)
                {
                    languageList = new ObservableCollection<string> { Enum.GetName(typeof(ELanguage), ELanguage.SCPI), Enum.GetName(typeof(ELanguage), ELanguage.GEN) };
                }
                return languageList;
            }
        }

        /// <summary>
        /// Toggled around each probe in TestDeviceAvailable and by connection-state changes; it
        /// does not reflect whether the required fields are filled, which EnableConnectButton
        /// checks separately.
        /// </summary>
        public bool ConnectButtonIsEnabled
        {
            get
            {
                return cnnectButtonIsEnabled;
            }
            set
            {
                cnnectButtonIsEnabled = value;
                OnPropertyChanged(nameof(ConnectButtonIsEnabled));
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Validation callback: receives a bound property's name and returns an error text, or null
        /// when the value is acceptable or the property is not checked.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == "IPAddress")
            {
                if (!IPFirstHit)
                {
                    IPFirstHit = true;
                }
                else
                {
                    var quads = IPAddress.Split('.');
                    if (string.IsNullOrWhiteSpace(IPAddress))
                        return "IP cannot be empty.";

                    if (quads.Length != 4)
                        return "IP should be in dotted quad representation, like  xxx.xxx.xxx.xxx";

                    int firstQuad;
                    // A first part that does not parse skips this check and is then caught by the
                    // range check below.
                    if (int.TryParse(quads[0], out firstQuad))
                        if (firstQuad <= 0)
                            return "IP first quad cannot be zero";

                    if (!quads.All(quad =>
                    {
                        int parsedQuad;
                        return int.TryParse(quad, out parsedQuad) && parsedQuad >= 0 && parsedQuad <= 255;
                    }))
                        return "Each quad ranges from 0 to 255";

                }
            }
            else if (columnName == "DeviceSelectedItem")
            {
                // The device selection is only checked when it is null; after the first skipped
                // hit, every later null yields CantBeEmpty.
                if (DeviceSelectedItem == null)
                {
                    if (!DeviceListFirstHit)
                    {
                        DeviceListFirstHit = true;
                    }
                    else
                    {
                        return CantBeEmpty;
                    }
                }
            }
            else if (columnName == "BaudRateSelectedItem")
            {
                if (!BaudRateFirstHit)
                {
                    BaudRateFirstHit = true;
                }
                else
                {
                    if (BaudRateSelectedItem == null)
                    {
                        return CantBeEmpty;
                    }
                }
            }

            else if (columnName == "LanguageSelectedItem")
            {
                if (!LanguageFirstHit)
                {
                    LanguageFirstHit = true;
                }
                else
                {
                    if (LanguageSelectedItem == null)
                    {
                        return CantBeEmpty;
                    }
                }
            }
            else if (columnName == "PortAddressSelectedItem")
            {
                // Only EtherCAT requires an address here; for every other interface a missing
                // address is acceptable because GetPortAddress substitutes the default.
                if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
                {
                    // The flag is armed by selecting EtherCAT, so the validation triggered right
                    // after switching, while the list is empty, is consumed silently.
                    if (IsEtherCATAddressesFirstHit)
                    {
                        IsEtherCATAddressesFirstHit = false;
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(PortAddressSelectedItem) | string.IsNullOrEmpty(PortAddressSelectedItem))
                        {
                            return CantBeEmpty;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Recognises the serial RS interface by the RSExtension suffix that the Interface list
        /// adds; null or empty names give false.
        /// </summary>
        private bool IsRS232Or485(string interfaceName)
        {
            if (!string.IsNullOrEmpty(interfaceName))
            {
                if (interfaceName.Contains(RSExtension))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Resets every selector to "nothing chosen" and enables all inputs; called once from
        /// InitializeViewModel.
        /// </summary>
        private void Initialization()
        {
            PortAddressSelectedIndex = IsEmpty;
            BaudRateSelectedIndex = IsEmpty;
            DeviceSelectedIndex = IsEmpty;
            IntefaceSelectedIndex = IsEmpty;
            IPAddress = string.Empty;
            SelectionEnabled = true;
            AvilableDevicesListEnabled = true;
            AddressesListEnabled = true;
            ConnectButtonIsEnabled = true;
        }

        /// <summary>
        /// Returns the numeric address passed to AccessHelper.TestDeviceAvailable. For example "12"
        /// gives 12, while null, "abc" or "-1" all give the default 6.
        /// </summary>
        private int GetPortAddress()
        {
            if (PortAddressSelectedItem != null)
            {
                var result = int.TryParse(PortAddressSelectedItem, out int portAddress);
                if (result)
                {
                    if (portAddress != IsEmpty)
                    {
                        return portAddress;
                    }
                    else
                    {
                        return int.Parse(DefaultPortAddress);
                    }
                }
                else
                {
                    return int.Parse(DefaultPortAddress);
                }
            }
            else
            {
                return int.Parse(DefaultPortAddress);
            }
        }
        #endregion

        #region Commands

        private ICommand addressesListDropDownOpened;
        public ICommand AddressesListDropDownOpened
        {
            get
            {
                if (addressesListDropDownOpened == null)
                {
                    addressesListDropDownOpened = new RelayCommand(AddressesDropDownOpenedExecute);
                }

                return addressesListDropDownOpened;
            }
        }

        /// <summary>
        /// EtherCAT addresses are discovered on demand, each time the drop-down opens, from the
        /// network interface chosen in the device list. A null discovery result leaves the previous
        /// list unchanged. Other interfaces keep the fixed 0..MaxPortAddress list.
        /// </summary>
        private void AddressesDropDownOpenedExecute(object a)
        {
            if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
            {
                if (DeviceSelectedItem != null && DeviceSelectedItem != string.Empty)
                {
                    EtherCATDiscovery EtherCAT = new EtherCATDiscovery();
                    var slavesIndexes = EtherCAT.GetEtherCATDevices(DeviceSelectedItem);
                    if ((slavesIndexes != null))
                    {
                        PortAddressList = new ObservableCollection<string>(slavesIndexes);
                    }
                }
            }
            else
            { }
        }

        private ICommand devicesListDropDownOpened;
        public ICommand DevicesListDropDownOpened
        {
            get
            {
                if (devicesListDropDownOpened == null)
                {
                    devicesListDropDownOpened = new RelayCommand(DevicesDropDownOpenedExecute);
                }

                return devicesListDropDownOpened;
            }
        }

        /// <summary>
        /// Refreshes the device list for the current interface each time its drop-down opens. The
        /// list is emptied first so stale entries never show. Discovery then runs on the thread
        /// pool, and its results are assigned through the dispatcher.
        /// </summary>
        private async void DevicesDropDownOpenedExecute(object _)
        {
                AvilableDevicesList = new ObservableCollection<string>();

            // The async lambda is wrapped in Func<Task>, so the await below waits for the VISA
            // dialog and the discovery to finish.
            var testingAction = new Func<Task>(async () =>
            {
                // Stays null when no branch matches or VISA is unavailable, which leaves the
                // emptied list in place.
                IEnumerable<string> Devices = null;

                if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.USB))
                {
                    Devices = COMPorts.GetUSBCOMPors();
                }
                else if (IsRS232Or485(InterfaceSelectedItem))
                {
                    Devices = COMPorts.GetAllCOMPors();
                }
                else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.GPIB))
                {
                    string message = string.Empty;
                    // When VISA is not available, the message is picked by which assemblies are
                    // missing. If both report available anyway, the message stays empty and no
                    // dialog is shown.
                    if (!AssemblyManager.VisaAvialable)
                    {
                        if (!AssemblyManager.IVIVisaAvialable &&
                             !AssemblyManager.NIVisaAvialable)
                        {
                            message = UserWarnings.IVIAndNIVisaNotInstalled;
                        }
                        else if (!AssemblyManager.IVIVisaAvialable)
                        {
                            message = UserWarnings.IVIVisaNotInstalled;
                        }
                        else if (!AssemblyManager.NIVisaAvialable)
                        {
                            message = UserWarnings.NIVisaNotInstalled;
                        }

                        bool willContinue = !string.IsNullOrEmpty(message);

                        if (willContinue)
                            willContinue = !(await NotifyDialogMessageCustom(UserDialogMessages.ERROR, message, "Skip", "Download"));
                        if (willContinue)
                        {
                            System.Diagnostics.Process.Start(NIVisaLink);
                        }
                    }
                    else
                    {
                        Devices = VISADiscovery.GetAvailableGPIBDevices();
                    }
                }
                else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
                {
                    Devices = EtherCATDiscovery.GetNetworkInterfacesNames();
                    // The EtherCAT address list belongs to the previously chosen network
                    // interface, so it is cleared on the UI thread before a new interface can be
                    // picked.
                    SynchronizeDispatcher.BeginInvokeDispatcher(() =>
                    {
                        PortAddressList.Clear();
                    });
                }

                if (Devices != null)
                    SynchronizeDispatcher.BeginInvokeDispatcher(() =>
                    {
                        AvilableDevicesList = new ObservableCollection<string>(Devices);
                    });
            });

            try
            {
                // Exceptions from discovery surface here, because the task is awaited, and are
                // shown as an error message instead of propagating.
                await Task.Run(testingAction);
            }
            catch (Exception ex)
            {
                NotifyErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Assigned rather than lazily created: InitializeViewModel and FireOnConnectionChange each
        /// install a fresh RelayCommand, and the setter notifies the view.
        /// </summary>
        private ICommand connectCommand;
        public ICommand ConnectCommand
        {
            get
            {
                return connectCommand;
            }
            set
            {
                connectCommand = value;
                OnPropertyChanged(nameof(ConnectCommand));
            }
        }

        /// <summary>
        /// Entry point of the connect button; all validation and probing is in TestDeviceAvailable.
        /// </summary>
        private async void ConnectExecute(object _)
        {
            await TestDeviceAvailable();
        }

        /// <summary>
        /// Checks that every field the chosen interface needs is set. LAN and Modbus need an IP; RS
        /// needs a port, a language and a baud rate; USB needs a port and a language; EtherCAT
        /// needs a network interface and an address; GPIB needs nothing more. The non-short-circuit
        /// &amp; makes every check run, so each empty field also has its selected item cleared.
        /// </summary>
        private bool EnableConnectButton()
        {
            bool enable = false;
            if (IsFieldInitialized(IsInterfaceEmpty))
            {
                if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.LAN))
                {
                    if (IsFieldInitialized(IsIPAddressEmpty))
                    {
                        enable = true;
                    }
                }
                else if (IsRS232Or485(InterfaceSelectedItem))
                {
                    if (IsFieldInitialized(IsDeviceListEmpty) &
                        IsFieldInitialized(IsLanguageEmpty) &
                        IsFieldInitialized(IsBaudRateEmpty))
                    {
                        enable = true;
                    }
                }
                else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.USB))
                {
                    if (IsFieldInitialized(IsDeviceListEmpty) &
                        IsFieldInitialized(IsLanguageEmpty))
                    {
                        enable = true;
                    }
                }
                else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.GPIB))
                {
                    enable = true;
                }
                else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.Modbus))
                {
                    if (IsFieldInitialized(IsIPAddressEmpty))
                    {
                        enable = true;
                    }
                }
                else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
                {
                    if (IsFieldInitialized(IsDeviceListEmpty) &
                        IsFieldInitialized(IsEtherCARAddressEmpty))
                    {
                        enable = true;
                    }
                }
            }

            return enable;
        }

        /// <summary>
        /// Clears interface-specific inputs when the interface changes; the language selection is
        /// kept, and some interfaces overwrite it afterwards.
        /// </summary>
        private void RefreshConnectionGUIMembers()
        {
            IPAddress = string.Empty;
            PortAddressSelectedIndex = IsEmpty;
            BaudRateSelectedIndex = IsEmpty;
            DeviceSelectedIndex = IsEmpty;
        }

        /// <summary>
        /// Inverts the given "is empty" check: it returns true when the field has a value.
        /// </summary>
        private bool IsFieldInitialized(DelegateIsInitialized IsInitialized)
        {
            if (IsInitialized())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public delegate bool DelegateIsInitialized();

        private bool IsInterfaceEmpty()
        {
            return IntefaceSelectedIndex == IsEmpty;
        }

        private bool IsIPAddressEmpty()
        {
            return IPAddress == string.Empty;
        }

        /// <summary>
        /// Besides answering, these Is*Empty checks null the matching selected item when the index
        /// is -1, keeping item and index consistent before they are used.
        /// </summary>
        private bool IsLanguageEmpty()
        {
            if (LanguageSelectedIndex == IsEmpty)
            {
                LanguageSelectedItem = null;
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsDeviceListEmpty()
        {
            if (DeviceSelectedIndex == IsEmpty)
            {
                DeviceSelectedItem = null;
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsEtherCARAddressEmpty()
        {
            if (PortAddressSelectedIndex == IsEmpty)
            {
                PortAddressSelectedItem = null;
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool IsBaudRateEmpty()
        {
            if (BaudRateSelectedIndex == IsEmpty)
            {
                BaudRateSelectedItem = null;
                return true;
            }
            else
            {
                return false;
            }
        }



        #endregion

        #region overrides
        /// <summary>
        /// Runs on every connection-state change. While connected, selection and the connect button
        /// are disabled. On disconnect, the device and address lists are re-enabled as well.
        /// </summary>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            ConnectCommand = new RelayCommand(ConnectExecute);
            if (!e.IsConnected)
            {
                AvilableDevicesListEnabled = true;
                AddressesListEnabled = true;
            }
            SelectionEnabled = !e.IsConnected;
            ConnectButtonIsEnabled = !e.IsConnected;
        }

        #endregion

        /// <summary>
        /// Builds device properties from the form and probes them through AccessHelper. The whole
        /// probe is bracketed by scanning-state events and disabled inputs. Serial, USB and GPIB
        /// devices take the chosen port or resource; LAN and Modbus take the IP; EtherCAT takes the
        /// address and the network interface name.
        /// </summary>
        private async Task TestDeviceAvailable()
        {
            if (EnableConnectButton())
            {
                string SelectedInterface = InterfaceSelectedItem;
                
                IDeviceProp TestedDeviceProperties;
                if (IsRS232Or485(SelectedInterface) ||
                    SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.USB) ||
                    SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.GPIB))
                {
                    // The language is resolved from both the interface and the selected text; GPIB
                    // does not pass it on to IEEEDevice.
                    ELanguage language = ProductResolver.GetLanguageType(SelectedInterface, LanguageSelectedItem);
                    string ComPort = DeviceSelectedItem;
                    if (IsRS232Or485(SelectedInterface))
                    {
                        EBaudRate BaudRate = BaudRateHelper.ConvertStrToEBaudRate(BaudRateSelectedItem).Value;
                        TestedDeviceProperties = new RSDevice(ESeries.NONE,ComPort, BaudRate, language);
                    }
                    else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.USB))
                    {
                        TestedDeviceProperties = new USBDevice(ESeries.NONE,ComPort, language);
                    }
                    else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.GPIB))
                    {
                        TestedDeviceProperties = new IEEEDevice(ESeries.NONE,ComPort);
                    }
                    else { return; }
                }
                else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.LAN))
                {
                    string IP = IPAddress;
                    TestedDeviceProperties = new LANDevice(ESeries.NONE,IP);
                }
                else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.Modbus))
                {
                    string IP = IPAddress;
                    TestedDeviceProperties = new ModbusDevice(ESeries.NONE,IP);
                }
                else if (SelectedInterface == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
                {
                    string EtherCATAddress = PortAddressSelectedItem;
                    string InterfaceName = DeviceSelectedItem;
                    TestedDeviceProperties = new EtherCATDevice(ESeries.NONE,EtherCATAddress, InterfaceName);
                }
                else { return; }

                // Published before the probe and paired with the false event at the end, so
                // subscribers can show a busy state.
                PublishScanningStateChangeEvent(true);

                if (TestedDeviceProperties != null)
                {
                    SelectionEnabled = false;
                    ConnectButtonIsEnabled = false;
                    // The EtherCAT address list is locked only for EtherCAT probes, because only
                    // those use it as the target address.
                    if (TestedDeviceProperties.Interface == EInterface.EtherCAT)
                    {
                        AddressesListEnabled = false;
                    }
                    // The port address is computed for every interface and falls back to 6; see
                    // GetPortAddress.
                    TestResult result = await AccessHelper.TestDeviceAvailable(TestedDeviceProperties, GetPortAddress());


                    if (result.Succeeded)
                    {
                        // On success the discovered properties, the identification string and the
                        // address are published as a single table row.
                        PublishAddTableDeviceEvent(new List<Tuple<IDeviceProp, string, int>>() { new Tuple<IDeviceProp, string, int>(result.DeviceProperties, result.IDN, result.Address) });
                    }
                    else
                    {
                        // A generic "no response" text is used unless the probe supplied its own
                        // error.
                        string errorMessage = UserDialogMessages.DeviceNotRespond;
                        if (!string.IsNullOrEmpty(result.ErrorMessage))
                        {
                            errorMessage = result.ErrorMessage;
                        }

                        NotifyErrorMessage(errorMessage);
                    }

                    if (TestedDeviceProperties.Interface == EInterface.EtherCAT)
                    {
                        AddressesListEnabled = true;
                    }
                    SelectionEnabled = true;
                    ConnectButtonIsEnabled = true;
                }

                PublishScanningStateChangeEvent(false);
            }
        }

        private ICommand interfaceSelectionChanged;
        public ICommand InterfaceSelectionChanged
        {
            get
            {
                if (interfaceSelectionChanged == null)
                {
                    interfaceSelectionChanged = new RelayCommand(InterfaceSelectionChangedExecute);
                }

                return interfaceSelectionChanged;
            }
        }

        /// <summary>
        /// Resets the form for the new interface. The address list is rebuilt as 0..MaxPortAddress
        /// inclusive, so a maximum of 30 would give 31 entries, and then each interface adjusts
        /// titles, its default language and its address source.
        /// </summary>
        private void InterfaceSelectionChangedExecute(object a)
        {
            RefreshConnectionGUIMembers();

            var updatedPortAddressList = new ObservableCollection<string>();
            for (int i = 0; i <= MaxPortAddress; i++)
            {
                updatedPortAddressList.Add(i.ToString());
            }

            PortAddressList = updatedPortAddressList;
            AddressesTitle = RegularAddressesTitle;
            DefaultAddressWatermark = RegularDefaultAddressTitle;

            AddressesVisibility = Visibility.Visible;

            // LAN, Modbus and GPIB preselect SCPI by finding its index in LanguageList rather than
            // assuming a position.
            if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.LAN))
            {
                for (int i = 0; i < LanguageList.Count; i++)
                {
                    if (LanguageList[i] == Enum.GetName(typeof(ELanguage), ELanguage.SCPI))
                    {
                        LanguageSelectedIndex = i;
                    }
                }
            }
            else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.Modbus))
            {
                for (int i = 0; i < LanguageList.Count; i++)
                {
                    if (LanguageList[i] == Enum.GetName(typeof(ELanguage), ELanguage.SCPI))
                    {
                        LanguageSelectedIndex = i;
                    }
                }
            }
            else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.GPIB))
            {
                for (int i = 0; i < LanguageList.Count; i++)
                {
                    if (LanguageList[i] == Enum.GetName(typeof(ELanguage), ELanguage.SCPI))
                    {
                        LanguageSelectedIndex = i;
                    }
                }
                AddressesVisibility = Visibility.Visible;
                DeviceCategoryTitle = GPIBCOMPortsTitle;
            }
            else if (InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.EtherCAT))
            {
                // EtherCAT has no default address, so the watermark and list are emptied;
                // AddressesDropDownOpenedExecute fills the list by discovery, and the armed flag
                // mutes the first validation.
                DefaultAddressWatermark = string.Empty;
                IsEtherCATAddressesFirstHit = true;
                AddressesTitle = EtherCATAddressesTitle;
                DeviceCategoryTitle = EtherCATDevicesTitle;
                PortAddressList = new ObservableCollection<string>();
            }

            // Serial-port wording is set after the chain above, since RS and USB have no branch of
            // their own there.
            if (IsRS232Or485(InterfaceSelectedItem) || InterfaceSelectedItem == Enum.GetName(typeof(EInterface), EInterface.USB))
            {
                DeviceCategoryTitle = SerialCOMPortsTitle;
            }
        }

        /// <summary>
        /// Broadcasts the scanning state through the shared event aggregator so other views can
        /// react to a running probe.
        /// </summary>
        private void PublishScanningStateChangeEvent(bool state)
        {
            EventsManager.Instance.eventHanlder.GetEvent<ScanningStateChangeEvent>().Publish(state);
        }

        /// <summary>
        /// The order matters: the base initialises first, then the fields are reset, then the
        /// connect command is created, and the validation callback is registered last so the resets
        /// do not run it.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            Initialization();
            ConnectCommand = new RelayCommand(ConnectExecute);
            AddValidationDelegate(Validation);
        }

    }
}
