/*
 * Drives the auto-detection settings panel: the user ticks product series, interfaces and command
 * languages, and each tick runs a selection-changed command that enables, disables or clears the
 * dependent options further down the chain. The scan command checks the selection, turns it into
 * an AutoDetectOptions filter and starts a new AutoDetect scanner. The scanner reports back
 * through delegates and events that update the progress bar, a one-line status text and
 * found-device counts, and found devices are published to the device table. A mutex guards the
 * IsScanning flag, which the command, a title-changing thread and the reset thread all touch.
 * InitializeViewModel must run first, because it sets the defaults, subscribes to the stop event
 * and registers the range validation.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.AutoDetection;
using VirtualControlPanel.AutoDetection.Events;
using VirtualControlPanel.CoreHelpers.AssemblyDependent;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Products.DC;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    internal class AutoDetectViewModel : BaseConnectionViewModel
    {
        #region Fields
        /// <summary>
        /// Inclusive range that Validation accepts for both baud-rate boxes: "9600" and "115200"
        /// pass, while "600", "230400" or non-numeric text get the range message.
        /// </summary>
        private const int MaxBaudRate = 115200;
        private const int MinBaudRate = 1200;
        /// <summary>
        /// The address dropdowns run from MinAddress up to AddressesCount - 1, so the full list is
        /// "0" through "31", which is 32 entries.
        /// </summary>
        private const int MinAddress = 0;
        private const int AddressesCount = 32;
        /// <summary>
        /// Milliseconds the reset thread sleeps after the final result arrives. It keeps "Scanning
        /// completed" and the last progress value visible before the bar is hidden and the panel is
        /// unlocked.
        /// </summary>
        private const int DelayProgressBar = 1500;
        /// <summary>
        /// Milliseconds the title thread waits before it shows Stop Scan. If IsScanning has already
        /// gone false by then, the title is left alone.
        /// </summary>
        private const int WaitBeforeChangeTitle = 500;

        /// <summary>
        /// The scan button cycles Start Scan, then Stop Scan after the short delay, then Stopping
        /// Scan once the user asks to stop, and back to Start Scan when the reset thread runs.
        /// </summary>
        private const string StartScanTitle = "Start Scan";
        private const string StopScanTitle = "Stop Scan";
        private const string StoppingScanTitle = "Stopping Scan";

        /// <summary>
        /// These three labels name the network discovery methods in the found-device sentence, in
        /// place of an interface name.
        /// </summary>
        private const string mDNSTitle = "mDNS";
        private const string ARPTitle = "ARP";
        private const string VXI11Title = "VXI-11";
        private const string IPAddressTitle = "IP Address";
        private const string COMPortTitle = "COM-Port";
        private const string ResourceTitle = "Resource";
        /// <summary>
        /// The trailing space in this label and the next two lets the scanned value be appended
        /// straight after the label.
        /// </summary>
        private const string DeviceAddressTitle = "Address ";
        private const string BaudRateTitle = "Baud-Rate ";
        private const string LanguageTitle = "Language ";
        /// <summary>
        /// {0} is the resource label, {1} the resource value and {2} the interface name. For
        /// example, IPAddressTitle, a resource text and "LAN" give "Scanning IP Address
        /// &lt;resource&gt; (LAN): ", and the address part is appended after it.
        /// </summary>
        private const string BeginningTitle = "Scanning {0} {1} ({2}): ";
        private const string SeparateProperties = ", ";
        private const string ScanningCompleted = "Scanning completed";
        /// <summary>
        /// {0} is the device count and {1} the protocol label. For example, 3 and "mDNS" give
        /// "Found 3 mDNS Master devices."
        /// </summary>
        private const string FoundDeviceSentence = "Found {0} {1} Master devices.";

        /// <summary>
        /// Backing field for ScanButtonChangeStateMutes. It is created on first use.
        /// </summary>
        private Mutex scanButtonTitleMutes;
        /// <summary>
        /// Set by the Stop Scan press or by StopScanningEvent. The scanner polls it through
        /// UserStopScanning, and Initialization and the reset thread clear it.
        /// </summary>
        private bool StopScanning = false;
        /// <summary>
        /// True from the moment a scan is confirmed until the reset thread runs. The start, title
        /// and reset paths read and write it while holding the mutex.
        /// </summary>
        private bool IsScanning = false;
        /// <summary>
        /// The last values the scanner reported through its change events. UpdateScanDetails
        /// combines them into the status line, and the reset thread clears the string ones.
        /// </summary>
        private EInterface? ScannedInterface = null;
        private string ScannedAddress = null;
        private string ScannedResource = null;
        private string ScannedLanguage = null;
        private string ScannedBaudRate = null;
        private bool genesysItemEnable;
        private bool genesysPlusItemEnable;
        private bool zPlusItemEnable;
        private bool genesysItemIsSelected;
        private bool genesysPlusItemIsSelected;
        private bool aPlusItemIsSelected;
        public bool lANItemEnable;
        public bool rSItemEnable;
        public bool uSBItemEnable;
        public bool etherCATItemEnable;
        public bool modbusItemEnable;
        public bool gPIBtemEnable;
        /// <summary>
        /// Read once when the object is created. While this is false, GPIBItemEnable always stays
        /// false, whatever value is assigned to it.
        /// </summary>
        private readonly bool GPIBInstalled = AssemblyManager.VisaAvialable;
        private string gPIBItemToolTip;
        private bool lANItemIsSelected;
        private bool rSItemIsSelected;
        private bool uSBItemIsSelected;
        private bool gPIBItemIsSelected;
        private bool modbusItemIsSelected;
        private bool etherCATItemIsSelected;
        public bool sCPIItemEnable;
        public bool gENItemEnable;
        public bool sDOPDOItemEnable;
        public bool registersItemEnable;
        private bool sCPIItemIsSelected;
        private bool gENItemIsSelected;
        private bool sDOPDOItemIsSelected;
        private bool registersItemIsSelected;
        /// <summary>
        /// The bounds are strings because they bind to editable combo boxes. An empty bound means
        /// no limit, both to Validation and to the filter builder.
        /// </summary>
        private List<string> upperBaudRateList;
        private List<string> lowerBaudRateList;
        private string upperBaudRate = string.Empty;
        private string lowerBaudRate = string.Empty;
        private List<string> lowerAddressesList;
        private List<string> upperAddressesList;
        private string lowerAddress = string.Empty;
        private string upperAddress = string.Empty;
        private bool selectionEnabled;
        private bool isVXIScan;
        private bool ismDNSScan;
        private bool discoveryEnable;
        private string scannedDetails;
        private string searchButtonTitle;
        private int advancedTabSelectedIndex;
        /// <summary>
        /// Decided once in the constructor from the startup arguments, so the ARP discovery option
        /// can only appear when the program was started with the ARP argument.
        /// </summary>
        private Visibility aRPVisibility;
        private bool isARPScan;
        private ICommand fireScanCommand;
        private ICommand languageSelectionChangedCommand;
        private ICommand interfaceSelectionChangedCommand;
        private ICommand seriesSelectionChangedCommand;
        private ICommand lowerAddressSelectionChangedCommand;
        private ICommand upperAddressSelectionChangedCommand;
        private ICommand lowerBaudRateSelectionChangedCommand;
        private ICommand upperBaudRateSelectionChangedCommand;
        private ICommand expandedCommand;
        private Visibility progressVisibility;
        private int currentProgress;
        #endregion //Fields

        #region MutexProperties
        /// <summary>
        /// Created on the first access. The start branch, the delayed title thread and the reset
        /// thread all take this one instance, so each of them sees a consistent IsScanning value
        /// and title change.
        /// </summary>
        private Mutex ScanButtonChangeStateMutes =>
            scanButtonTitleMutes ?? (scanButtonTitleMutes = new Mutex());
        #endregion //Mutexes

        #region Constructors
        public AutoDetectViewModel()
        {
            // Only the ARP option's visibility is decided here. Every other default is set in
            // Initialization, which InitializeViewModel calls after the base class has
            // initialised.
            ARPVisibility = ArgumentsHelper.IsArgAdded(Enums.EArgument.ARP) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Lets other parts of the program ask for a running scan to stop by publishing
        /// StopScanningEvent. The handler only raises the StopScanning flag, and the scanner reacts
        /// to it the next time it polls.
        /// </summary>
        private void WireUpEvents()
        {
            EventsManager.Instance.eventHanlder.GetEvent<StopScanningEvent>().Subscribe(FireOnStopScanningEvent);
        }

        /// <summary>
        /// Starting state: all series are enabled, while every interface and language is disabled
        /// until a series is ticked and SeriesSelectionChangedExecute enables its interfaces.
        /// ismDNSScan is assigned through the field, so no change notification is raised for
        /// IsmDNSScan here.
        /// </summary>
        private void Initialization()
        {
            GenesysItemEnable = true;
            GenesysPlusItemEnable = true;
            ZPlusItemEnable = true;

            LANItemEnable = false;
            RSItemEnable = false;
            USBItemEnable = false;
            EtherCATItemEnable = false;
            ModbusItemEnable = false;
            GPIBItemEnable = false;

            SCPIItemEnable = false;
            GENItemEnable = false;
            SDOPDOItemEnable = false;
            RegistersItemEnable = false;

            ProgressVisibility = Visibility.Hidden;
            CurrentProgress = 0;

            IsScanning = false;
            IsVXIScan = true;
            ismDNSScan = true;
            DiscoveryEnable = true;
            SelectionEnabled = true;
            ScanButtonTitle = StartScanTitle;
            StopScanning = false;
            IsARPScan = false;
        }

        /// <summary>
        /// The sentence replaces the whole status line, so the latest count from any protocol
        /// overwrites both the progress text and any earlier count.
        /// </summary>
        private void UpdateFoundDevices(int numberOfDevices, string Protocol)
        {
            ScannedDetails = string.Format(FoundDeviceSentence, numberOfDevices, Protocol);
        }

        /// <summary>
        /// Rebuilds the status line from the last scanned interface, resource, baud rate, language
        /// and address. The local variable hides the ScannedDetails property, and only the final
        /// assignment through "this" raises the change notification. Nothing happens until an
        /// interface has been reported.
        /// </summary>
        private void UpdateScanDetails()
        {
            if (ScannedInterface.HasValue)
            {
                string ScannedDetails = string.Empty;
                // Gives the enum member's name as text, for example "LAN". That text fills the
                // parenthesised part of the line.
                string Interface = Enum.GetName(typeof(EInterface), ScannedInterface);

                switch (ScannedInterface)
                {
                    case EInterface.LAN:
                        ScannedDetails += string.Format(BeginningTitle, IPAddressTitle, ScannedResource, Interface)
                        + DeviceAddressTitle + ScannedAddress;
                        break;

                    // The serial line includes the baud rate. It adds the language only once a
                    // language event has filled ScannedLanguage, which FireOnResourceChanged and
                    // FireOnInterfaceChange clear again.
                    case EInterface.RS:
                        if (!string.IsNullOrEmpty(ScannedLanguage))
                        {
                            ScannedDetails += string.Format(BeginningTitle, COMPortTitle, ScannedResource, Interface + RSExtension)
                            + BaudRateTitle + ScannedBaudRate + SeparateProperties + LanguageTitle + ScannedLanguage
                            + SeparateProperties + DeviceAddressTitle + ScannedAddress;
                        }
                        else
                        {
                            ScannedDetails += string.Format(BeginningTitle, COMPortTitle, ScannedResource, Interface + RSExtension)
                            + BaudRateTitle + ScannedBaudRate + SeparateProperties + DeviceAddressTitle + ScannedAddress;
                        }
                        break;

                    // USB reuses the COM-Port label but has no baud rate. It includes the language
                    // only when one has been reported.
                    case EInterface.USB:
                        if (!string.IsNullOrEmpty(ScannedLanguage))
                        {
                            ScannedDetails += string.Format(BeginningTitle, COMPortTitle, ScannedResource, Interface)
                            + LanguageTitle + ScannedLanguage + SeparateProperties + DeviceAddressTitle + ScannedAddress;
                        }
                        else
                        {
                            ScannedDetails += string.Format(BeginningTitle, COMPortTitle, ScannedResource, Interface) + DeviceAddressTitle + ScannedAddress;
                        }
                        break;

                    // Modbus uses the same IP Address shape as LAN.
                    case EInterface.Modbus:

                        ScannedDetails += string.Format(BeginningTitle, IPAddressTitle, ScannedResource, Interface)
                        + DeviceAddressTitle + ScannedAddress;
                        break;

                    // GPIB and EtherCAT share the generic Resource label and show only the address
                    // after it.
                    case EInterface.GPIB:
                    case EInterface.EtherCAT:

                        ScannedDetails += string.Format(BeginningTitle, ResourceTitle, ScannedResource, Interface)
                        + DeviceAddressTitle + ScannedAddress;
                        break;
                }

                // Any interface without a case leaves the local text empty, so the status line
                // keeps whatever it showed before.
                if (!string.IsNullOrEmpty(ScannedDetails))
                {
                    this.ScannedDetails = ScannedDetails;
                }
            }
        }

        /// <summary>
        /// A scan needs at least one series, at least one interface and at least one language
        /// ticked. For example, Genesys plus LAN with no language returns false. The discovery
        /// options are not checked here.
        /// </summary>
        private bool IsSelectionValid()
        {
            if ((GenesysItemIsSelected || GenesysPlusItemIsSelected || ZPlusItemIsSelected) && (LANItemIsSelected || RSItemIsSelected || USBItemIsSelected
                || ModbusItemIsSelected || EtherCATItemIsSelected || GPIBItemIsSelected) && (SCPIItemIsSelected || GENItemIsSelected
                || RegistersItemIsSelected || SDOPDOItemIsSelected))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the user to confirm only when Genesys or Z+ is ticked. A selection containing only
        /// Genesys+ passes without a dialog, and the dialog's yes/no answer becomes the result.
        /// </summary>
        private async Task<bool> UserApproveSelection()
        {
            if (GenesysItemIsSelected || ZPlusItemIsSelected)
            {
                return await NotifyDialogMessageYesNo(UserDialogMessages.StartScanDialogTitle, UserDialogMessages.StartScanMakeDecision);
            }
            return true;
        }
        #endregion //Constructors

        #region Validation
        /// <summary>
        /// Checks if current values are valid.
        /// </summary>
        /// <returns>The error message of each invalid propery, OR null if all properties are valid.</returns>
        private string Validation(string columnName)
        {
            // Address entries are checked against MinAddress and MaxPortAddress, not against the
            // 32-entry dropdown lists. An empty entry counts as valid and means no bound.
            if (columnName == nameof(UpperAddress))
            {
                if (UpperAddress == string.Empty)
                {
                    return null;
                }

                // Text that does not parse and numbers outside the range both get the same
                // message.
                if (Int32.TryParse(UpperAddress, out int parsedInt))
                {
                    if (parsedInt < MinAddress || parsedInt > MaxPortAddress)
                    {
                        return $"Only numbers between {MinAddress.ToString()}-{MaxPortAddress.ToString()}.";
                    }
                }
                else
                {
                    return $"Only numbers between {MinAddress.ToString()}-{MaxPortAddress.ToString()}.";
                }
            }
            else if (columnName == nameof(LowerAddress))
            {
                if (LowerAddress == string.Empty)
                {
                    return null;
                }

                if (Int32.TryParse(LowerAddress, out int parsedInt))
                {
                    if (parsedInt < MinAddress || parsedInt > MaxPortAddress)
                    {
                        return $"Only numbers between {MinAddress.ToString()}-{MaxPortAddress.ToString()}.";
                    }
                }
                else
                {
                    return $"Only numbers between {MinAddress.ToString()}-{MaxPortAddress.ToString()}.";
                }
            }
            else if (columnName == nameof(UpperBaudRate))
            {
                if (UpperBaudRate == string.Empty)
                {
                    return null;
                }

                // Baud entries must parse and lie between 1200 and 115200. For example, "300" and
                // "abc" both return the range message, while an empty entry returns null.
                if (Int32.TryParse(UpperBaudRate, out int parsedInt))
                {
                    if (parsedInt < MinBaudRate || parsedInt > MaxBaudRate)
                    {
                        return $"Only numbers between {MinBaudRate.ToString()}-{MaxBaudRate.ToString()}.";
                    }
                }
                else
                {
                    return $"Only numbers between {MinBaudRate.ToString()}-{MaxBaudRate.ToString()}.";
                }
            }
            else if (columnName == nameof(LowerBaudRate))
            {
                if (LowerBaudRate == string.Empty)
                {
                    return null;
                }

                if (Int32.TryParse(LowerBaudRate, out int parsedInt))
                {
                    if (parsedInt < MinBaudRate || parsedInt > MaxBaudRate)
                    {
                        return $"Only numbers between {MinBaudRate.ToString()}-{MaxBaudRate.ToString()}.";
                    }
                }
                else
                {
                    return $"Only numbers between {MinBaudRate.ToString()}-{MaxBaudRate.ToString()}.";
                }
            }
            // A property name with no branch above is never reported as invalid.
            return null;
        }
        #endregion //Validation

        #region Public Properties
        /// <summary>
        /// Each read creates a new product object just to get its series name for the checkbox
        /// label.
        /// </summary>
        public string GenesysItem { get { return new GenesysProduct().GetSeriesName(); } }
        public string GenesysPlusItem { get { return new GenesysPlusDCProduct().GetSeriesName(); } }
        public string ZPlusItem { get { return new ZPlusProduct().GetSeriesName(); } }
        public bool GenesysItemEnable { get { return genesysItemEnable; } set { genesysItemEnable = value; OnPropertyChanged(nameof(GenesysItemEnable)); } }
        public bool GenesysPlusItemEnable { get { return genesysPlusItemEnable; } set { genesysPlusItemEnable = value; OnPropertyChanged(nameof(GenesysPlusItemEnable)); } }
        public bool ZPlusItemEnable { get { return zPlusItemEnable; } set { zPlusItemEnable = value; OnPropertyChanged(nameof(ZPlusItemEnable)); } }
        public bool GenesysItemIsSelected
        {
            get
            {
                OnPropertyChanged(nameof(GenesysItemIsSelected));
                return genesysItemIsSelected;
            }
            set { genesysItemIsSelected = value; OnPropertyChanged(nameof(GenesysItemIsSelected)); }
        }
        public bool GenesysPlusItemIsSelected
        {
            get { return genesysPlusItemIsSelected; }
            set { genesysPlusItemIsSelected = value; OnPropertyChanged(nameof(GenesysPlusItemIsSelected)); }
        }
        /// <summary>
        /// Backed by the field aPlusItemIsSelected.
        /// </summary>
        public bool ZPlusItemIsSelected
        {
            get { return aPlusItemIsSelected; }
            set { aPlusItemIsSelected = value; OnPropertyChanged(nameof(ZPlusItemIsSelected)); }
        }
        /// <summary>
        /// Interface checkbox labels are the EInterface member names, so they match the names
        /// UpdateScanDetails shows during a scan.
        /// </summary>
        public string LANItem => EInterface.LAN.ToString();
        public string RSItem => Enum.GetName(typeof(EInterface), EInterface.RS);
        public string USBItem => Enum.GetName(typeof(EInterface), EInterface.USB);
        public string GPIBItem => Enum.GetName(typeof(EInterface), EInterface.GPIB);
        public string ModbusItem => Enum.GetName(typeof(EInterface), EInterface.Modbus);
        public string EtherCATItem => Enum.GetName(typeof(EInterface), EInterface.EtherCAT);
        public bool LANItemEnable { get { return lANItemEnable; } set { lANItemEnable = value; OnPropertyChanged(nameof(LANItemEnable)); } }
        public bool RSItemEnable { get { return rSItemEnable; } set { rSItemEnable = value; OnPropertyChanged(nameof(RSItemEnable)); } }
        public bool USBItemEnable { get { return uSBItemEnable; } set { uSBItemEnable = value; OnPropertyChanged(nameof(USBItemEnable)); } }
        public bool EtherCATItemEnable { get { return etherCATItemEnable; } set { etherCATItemEnable = value; OnPropertyChanged(nameof(EtherCATItemEnable)); } }
        public bool ModbusItemEnable { get { return modbusItemEnable; } set { modbusItemEnable = value; OnPropertyChanged(nameof(ModbusItemEnable)); } }
        /// <summary>
        /// Without VISA, any assignment is forced to false and the tooltip says which VISA library
        /// is missing. With VISA, the value is taken as given and the tooltip is cleared.
        /// InterfaceSelectionChanged then unticks GPIB whenever this property is false.
        /// </summary>
        public bool GPIBItemEnable
        {
            get { return gPIBtemEnable; }
            set
            {
                if (GPIBInstalled)
                {
                    gPIBtemEnable = value;
                    GPIBItemToolTip = null;
                }
                else
                {
                    gPIBtemEnable = false;
                    GPIBItemToolTip = GetGPIBNotInstalledMessage();
                }
                OnPropertyChanged(nameof(GPIBItemEnable));
            }
        }

        public string GPIBItemToolTip { get { return gPIBItemToolTip; } set { gPIBItemToolTip = value; OnPropertyChanged(nameof(GPIBItemToolTip)); } }
        public bool LANItemIsSelected
        {
            get { return lANItemIsSelected; }
            set { lANItemIsSelected = value; OnPropertyChanged(nameof(LANItemIsSelected)); }
        }
        public bool RSItemIsSelected
        {
            get { return rSItemIsSelected; }
            set { rSItemIsSelected = value; OnPropertyChanged(nameof(RSItemIsSelected)); }
        }
        public bool USBItemIsSelected
        {
            get { return uSBItemIsSelected; }
            set { uSBItemIsSelected = value; OnPropertyChanged(nameof(USBItemIsSelected)); }
        }
        public bool GPIBItemIsSelected
        {
            get { return gPIBItemIsSelected; }
            set { gPIBItemIsSelected = value; OnPropertyChanged(nameof(GPIBItemIsSelected)); }
        }
        public bool ModbusItemIsSelected
        {
            get { return modbusItemIsSelected; }
            set { modbusItemIsSelected = value; OnPropertyChanged(nameof(ModbusItemIsSelected)); }
        }
        public bool EtherCATItemIsSelected
        {
            get { return etherCATItemIsSelected; }
            set { etherCATItemIsSelected = value; OnPropertyChanged(nameof(EtherCATItemIsSelected)); }
        }
        public string SCPIItem => Enum.GetName(typeof(ELanguage), ELanguage.SCPI);
        public string GENItem => Enum.GetName(typeof(ELanguage), ELanguage.GEN);
        public string RegistersItem => Enum.GetName(typeof(ELanguage), ELanguage.Registers);
        /// <summary>
        /// The only language label that is a fixed literal rather than an enum member name.
        /// </summary>
        public string SDOPDOItem => "SDO/PDO";
        public bool SCPIItemEnable { get { return sCPIItemEnable; } set { sCPIItemEnable = value; OnPropertyChanged(nameof(SCPIItemEnable)); } }
        public bool GENItemEnable { get { return gENItemEnable; } set { gENItemEnable = value; OnPropertyChanged(nameof(GENItemEnable)); } }
        public bool SDOPDOItemEnable { get { return sDOPDOItemEnable; } set { sDOPDOItemEnable = value; OnPropertyChanged(nameof(SDOPDOItemEnable)); } }
        public bool RegistersItemEnable { get { return registersItemEnable; } set { registersItemEnable = value; OnPropertyChanged(nameof(RegistersItemEnable)); } }
        public bool SCPIItemIsSelected
        {
            get { return sCPIItemIsSelected; }
            set { sCPIItemIsSelected = value; OnPropertyChanged(nameof(SCPIItemIsSelected)); }
        }
        public bool GENItemIsSelected
        {
            get { return gENItemIsSelected; }
            set { gENItemIsSelected = value; OnPropertyChanged(nameof(GENItemIsSelected)); }
        }
        public bool SDOPDOItemIsSelected
        {
            get { return sDOPDOItemIsSelected; }
            set { sDOPDOItemIsSelected = value; OnPropertyChanged(nameof(SDOPDOItemIsSelected)); }
        }
        public bool RegistersItemIsSelected
        {
            get { return registersItemIsSelected; }
            set { registersItemIsSelected = value; OnPropertyChanged(nameof(RegistersItemIsSelected)); }
        }

        /// <summary>
        /// The next four bounds are free text. Validation checks them, and
        /// SetUserFiltrationSelection passes on only those that parse as integers.
        /// </summary>
        public string UpperBaudRate
        {
            get { return upperBaudRate; }
            set { upperBaudRate = value; OnPropertyChanged(nameof(UpperBaudRate)); }
        }
        public string LowerBaudRate { get { return lowerBaudRate; } set { lowerBaudRate = value; OnPropertyChanged(nameof(LowerBaudRate)); } }
        public string LowerAddress { get { return lowerAddress; } set { lowerAddress = value; OnPropertyChanged(nameof(LowerAddress)); } }
        public string UpperAddress { get { return upperAddress; } set { upperAddress = value; OnPropertyChanged(nameof(UpperAddress)); } }

        public List<string> UpperBaudRateList { get { return upperBaudRateList; } set { upperBaudRateList = value; OnPropertyChanged(nameof(UpperBaudRateList)); } }
        public List<string> LowerBaudRateList { get { return lowerBaudRateList; } set { lowerBaudRateList = value; OnPropertyChanged(nameof(LowerBaudRateList)); } }
        /// <summary>
        /// If nothing has been assigned yet, the first read builds the full list "0".."31". The
        /// address selection commands later replace it with a narrowed list through the setter.
        /// </summary>
        public List<string> LowerAddressesList
        {
            get
            {
                if (lowerAddressesList == null)
                {
                    lowerAddressesList = new List<string>();
                    for (int i = MinAddress; i < AddressesCount; i++)
                    {
                        lowerAddressesList.Add(i.ToString());
                    }
                }
                return lowerAddressesList;
            }
            set { lowerAddressesList = value; OnPropertyChanged(nameof(LowerAddressesList)); }
        }
        public List<string> UpperAddressesList
        {
            get
            {
                if (upperAddressesList == null)
                {
                    upperAddressesList = new List<string>();
                    for (int i = MinAddress; i < AddressesCount; i++)
                    {
                        upperAddressesList.Add(i.ToString());
                    }
                }
                return upperAddressesList;
            }
            set { upperAddressesList = value; OnPropertyChanged(nameof(UpperAddressesList)); }
        }
        /// <summary>
        /// Bound to the selection checkboxes. It is false while a scan runs, so the filter cannot
        /// change in the middle of a scan.
        /// </summary>
        public bool SelectionEnabled
        {
            get { return selectionEnabled; }
            set { selectionEnabled = value; OnPropertyChanged(nameof(SelectionEnabled)); }
        }

        public bool IsVXIScan { get { return isVXIScan; } set { isVXIScan = value; OnPropertyChanged(nameof(IsVXIScan)); } }
        public bool IsmDNSScan { get { return ismDNSScan; } set { ismDNSScan = value; OnPropertyChanged(nameof(IsmDNSScan)); } }
        /// <summary>
        /// Enabled or disabled by the interface rules, switched off while scanning, and set from
        /// LANItemIsSelected again by the reset thread.
        /// </summary>
        public bool DiscoveryEnable
        {
            get { return discoveryEnable; }
            set { discoveryEnable = value; OnPropertyChanged(nameof(DiscoveryEnable)); }
        }
        public string DiscoveryError => UserWarnings.DiscoveryMustSelection;
        public string MultipleSelection => UserWarnings.MultipleSelection;

        /// <summary>
        /// The one-line status shown during a scan. It holds progress text, found counts or the
        /// completion message, and is cleared by the reset thread.
        /// </summary>
        public string ScannedDetails
        {
            get { return scannedDetails; }
            set { scannedDetails = value; OnPropertyChanged(nameof(ScannedDetails)); }
        }
        public string ScanButtonTitle
        {
            get { return searchButtonTitle; }
            set { searchButtonTitle = value; OnPropertyChanged(nameof(ScanButtonTitle)); }
        }

        public int AdvancedTabSelectedIndex
        {
            get { return advancedTabSelectedIndex; }
            set { advancedTabSelectedIndex = value; OnPropertyChanged(nameof(AdvancedTabSelectedIndex)); }
        }
        public Visibility ARPVisibility
        {
            get { return aRPVisibility; }
            set { aRPVisibility = value; OnPropertyChanged(nameof(ARPVisibility)); }
        }
        public bool IsARPScan { get { return isARPScan; } set { isARPScan = value; OnPropertyChanged(nameof(IsARPScan)); } }
        #endregion //Public Properties

        #region Commands
        /// <summary>
        /// Created on the first read and reused afterwards. The same command both starts and stops
        /// a scan, depending on IsScanning.
        /// </summary>
        public ICommand FireScanCommand
        {
            get
            {
                if (fireScanCommand == null)
                {
                    fireScanCommand = new RelayCommand(FireScanCommandExecute);
                }
                return fireScanCommand;
            }
        }
        /// <summary>
        /// Toggles scanning. When idle, it checks and confirms the selection, locks the panel,
        /// publishes the scanning state, builds a new scanner, wires its callbacks and starts it.
        /// When a scan is running, it only raises the stop flag.
        /// </summary>
        private async void FireScanCommandExecute(object _)
        {
            // Any connection mode other than Disconnected needs consent first. Yes fully
            // disconnects the current device and the scan continues; No returns without scanning.
            if (ConnectionMode != EConnectionStatus.Disconnected)
            {
                var confirmDisconnectStatus = await NotifyDialogMessageYesNo(UserDialogMessages.StartScanDialogTitle, UserDialogMessages.ScanWhileConnecting);
                if (confirmDisconnectStatus)
                {
                    FullDisconnection(Device.Key);
                }
                else return;
            }

            // Takes a snapshot of IsScanning under the mutex, so the decision is made on a value
            // the other threads are not changing at that moment.
            ScanButtonChangeStateMutes.WaitOne();
            bool localIsScanning = IsScanning;
            ScanButtonChangeStateMutes.ReleaseMutex();

            if (!localIsScanning)     //Start Scanning
            {
                // A rejected selection returns before any state changes, so the button and panel
                // stay as they were.
                if (!IsSelectionValid())
                {
                    NotifyErrorMessage(UserDialogMessages.SelectionIsInvalid);
                    return;
                }

                var approveStatus = await UserApproveSelection();
                if (!approveStatus) return;

                // The flags are set while holding the mutex and before the title thread starts.
                // The title thread therefore sees IsScanning true unless a reset has already
                // happened.
                ScanButtonChangeStateMutes.WaitOne();
                IsScanning = true;
                SelectionEnabled = false;
                DiscoveryEnable = false;
                ScanButtonChangeStateMutes.ReleaseMutex();

                //Fire Scanning State Change Event
                PublishScanningStateChangeEvent(true);

                // Waits 500 ms, then changes the title to Stop Scan only if the scan is still
                // running. A scan that ends sooner keeps the title the reset set.
                new Thread(() =>
                {
                    //Change scan button title to "Stop Scan" only if scanning.
                    Thread.Sleep(WaitBeforeChangeTitle);
                    ScanButtonChangeStateMutes.WaitOne();
                    if (IsScanning)
                    {
                        ScanButtonTitle = StopScanTitle;
                    }
                    ScanButtonChangeStateMutes.ReleaseMutex();
                }).Start();

                //Create filter options
                AutoDetectOptions Filtration = CreateFiltration();

                //Create AutoDetector
                AutoDetect autoDetect = new AutoDetect(Filtration)
                {
                    HasToStop = new ContinuousScaaning(UserStopScanning),
                    UpdateProgressValue = UpdateProgressValue,
                    UpdateProgressVisibility = UpdateProgressVisibility,
                    GetResultByCallBack = GetResultByCallBack,
                };


                //Identified device listener
                autoDetect.DeviceFound += new DeviceFoundEventHandler(FireOnDeviceFound);

                //Scanning progress listeners
                autoDetect.InterfaceChanged += new InterfaceChangedEventHandler(FireOnInterfaceChange);
                // Progress handlers: interface, address, language, resource and baud-rate changes
                // each update the matching Scanned field, and then UpdateScanDetails redraws the
                // status line.
                autoDetect.AddressChanged += new AdressChangedEventHandler(FireOnAddressChanged);
                autoDetect.LanguageChanged += new LanguageChangedEventHandler(FireOnLanguageChanged);
                autoDetect.ResourceChanged += new ResourceChangedEventHandler(FireOnResourceChanged);
                autoDetect.BaudRateChanged += new BaudRateChangedEventHandler(FireOnBaudRateChanged);
                // Count handlers: each discovery or bus result replaces the status line with a
                // found-device sentence for its protocol.
                autoDetect.FoundmDNSDevices += new FoundmDNSDevicesEventHandler(FireOnFoundmDNSDevices);
                autoDetect.FoundARPDevices += new FoundARPDevicesEventHandler(FireOnFoundARPDevices);
                autoDetect.FoundVXI11Devices += new FoundVXI11DevicesEventHandler(FireOnFoundVXI11Devices);
                autoDetect.FoundUSBDevices += new FoundUSBDevicesEventHandler(FireOnFoundUSBDevices);
                autoDetect.FoundRSDevices += new FoundRSDevicesEventHandler(FireOnFoundRSDevices);
                autoDetect.FoundEtherCATDevices += new FoundEtherCATDevicesEventHandler(FireOnFoundEtherCATDevices);
                autoDetect.FoundIEEEDevices += new FoundIEEEDevicesEventHandler(FireOnFoundIEEEDevices);
                autoDetect.FoundModbusDevices += new FoundModbusDevicesEventHandler(FireOnFoundModbusDevices);


                //Scan start!
                autoDetect.StartScan();
            }
            else    //Stop Scanning
            {
                // Stopping only raises the flag and relabels the button. The scanner notices
                // through HasToStop, and the panel is unlocked only when GetResultByCallBack runs
                // its reset.
                StopScanning = true;
                ScanButtonTitle = StoppingScanTitle;
            }
        }

        public ICommand LanguageSelectionChangedCommand
        {
            get
            {
                if (languageSelectionChangedCommand == null)
                {
                    languageSelectionChangedCommand = new RelayCommand(LanguageSelectionChangedExecute);
                }
                return languageSelectionChangedCommand;
            }
        }
        /// <summary>
        /// Unticks every language whose checkbox is disabled, so an option hidden by the interface
        /// rules cannot reach the filter. InterfaceSelectionChanged calls it as well as the
        /// language command.
        /// </summary>
        private void LanguageSelectionChangedExecute(object a)
        {
            if (!SCPIItemEnable)
            {
                SCPIItemIsSelected = false;
            }
            if (!GENItemEnable)
            {
                GENItemIsSelected = false;
            }
            if (!SDOPDOItemEnable)
            {
                SDOPDOItemIsSelected = false;
            }
            if (!RegistersItemEnable)
            {
                RegistersItemIsSelected = false;
            }
        }

        public ICommand InterfaceSelectionChangedCommand
        {
            get
            {
                if (interfaceSelectionChangedCommand == null)
                {
                    interfaceSelectionChangedCommand = new RelayCommand(InterfaceSelectionChanged);
                }
                return interfaceSelectionChangedCommand;
            }
        }
        /// <summary>
        /// Recomputes which languages and discovery options apply to the ticked series and
        /// interfaces. For example, Genesys+ with Modbus only: SCPI is disabled and discovery is
        /// disabled, then the Modbus rule enables Registers and discovery again. GEN stays
        /// disabled, and the language cleanup unticks SCPI.
        /// </summary>
        private void InterfaceSelectionChanged(object a)
        {
            // SCPI over LAN or GPIB works with any ticked series, and discovery is offered for
            // this case.
            if ((LANItemIsSelected || GPIBItemIsSelected) &&
                (ZPlusItemIsSelected || GenesysItemIsSelected || GenesysPlusItemIsSelected)
                )
            {
                SCPIItemEnable = true;
                DiscoveryEnable = true;
            }
            else
            if ((!LANItemIsSelected && (ZPlusItemIsSelected || GenesysPlusItemIsSelected) && (USBItemIsSelected || RSItemIsSelected))
                || (GenesysItemIsSelected && USBItemIsSelected))
            {
                SCPIItemEnable = true;
                DiscoveryEnable = false;
            }
            else
            {
                SCPIItemEnable = false;
                DiscoveryEnable = false;
            }

            // This runs after the SCPI block on purpose: its DiscoveryEnable = true overrides the
            // false set above, so Modbus keeps discovery even without LAN. When Registers is
            // disabled, any earlier tick on it is also cleared here.
            if (GenesysPlusItemIsSelected && ModbusItemIsSelected)
            {
                RegistersItemEnable = true;
                DiscoveryEnable = true;
            }
            else
            {
                RegistersItemEnable = false;
                RegistersItemIsSelected = false;
            }

            // SDO/PDO is only offered for Genesys+ over EtherCAT, and it is unticked otherwise.
            if (GenesysPlusItemIsSelected && EtherCATItemIsSelected)
            {
                SDOPDOItemEnable = true;
            }
            else
            {
                SDOPDOItemEnable = false;
                SDOPDOItemIsSelected = false;
            }

            // GEN is enabled whenever RS is ticked, or when USB is ticked with Z+ or Genesys+. For
            // example, Genesys with USB alone leaves GEN disabled but SCPI enabled.
            if ((USBItemIsSelected && RSItemIsSelected) || (USBItemIsSelected && (ZPlusItemIsSelected || GenesysPlusItemIsSelected)) || RSItemIsSelected)
            {
                GENItemEnable = true;
            }
            else
            {
                GENItemEnable = false;
            }

            // Unticks every interface whose checkbox a series change has just disabled, so it
            // cannot stay hidden in the selection.
            if (!LANItemEnable) { LANItemIsSelected = false; }
            if (!GPIBItemEnable) { GPIBItemIsSelected = false; }
            if (!ModbusItemEnable) { ModbusItemIsSelected = false; }
            if (!EtherCATItemEnable) { EtherCATItemIsSelected = false; }
            if (!RSItemEnable) { RSItemIsSelected = false; }
            if (!USBItemEnable) { USBItemIsSelected = false; }

            // Cleans up the languages first, then resets both baud lists and clears both baud
            // bounds, so any interface change discards the baud range already chosen.
            LanguageSelectionChangedExecute(a);
            UpdateBaudRateList();
        }

        public ICommand SeriesSelectionChangedCommand
        {
            get
            {
                if (seriesSelectionChangedCommand == null)
                {
                    seriesSelectionChangedCommand = new RelayCommand(SeriesSelectionChangedExecute);
                }
                return seriesSelectionChangedCommand;
            }
        }
        /// <summary>
        /// Enables interfaces per series. Any series allows LAN, GPIB (still subject to VISA) and
        /// RS. Z+ and Genesys+ add USB, and Genesys+ adds EtherCAT and Modbus. The interface rules
        /// are then applied so that unticks and language states follow.
        /// </summary>
        private void SeriesSelectionChangedExecute(object a)
        {
            if (ZPlusItemIsSelected || GenesysItemIsSelected || GenesysPlusItemIsSelected)
            {
                LANItemEnable = true;
                GPIBItemEnable = true;
                RSItemEnable = true;
            }
            else
            {
                LANItemEnable = false;
                GPIBItemEnable = false;
                RSItemEnable = false;
            }

            if (ZPlusItemIsSelected || GenesysPlusItemIsSelected)
            {
                USBItemEnable = true;
            }
            else
            {
                USBItemEnable = false;
            }

            if (GenesysPlusItemIsSelected)
            {
                EtherCATItemEnable = true;
                ModbusItemEnable = true;
            }
            else
            {
                EtherCATItemEnable = false;
                ModbusItemEnable = false;
            }

            InterfaceSelectionChanged(a);

            // Runs after InterfaceSelectionChanged, so with no series ticked the discovery option
            // ends up enabled even though the interface rules switched it off.
            if (!(ZPlusItemIsSelected || GenesysItemIsSelected || GenesysPlusItemIsSelected))
            {
                EtherCATItemEnable = false;
                ModbusItemEnable = false;
                GPIBItemEnable = false;
                DiscoveryEnable = true;
            }
        }

        public ICommand LowerAddressSelectionChangedCommand
        {
            get
            {
                if (lowerAddressSelectionChangedCommand == null)
                {
                    lowerAddressSelectionChangedCommand = new RelayCommand(LowerAddressSelectionChangedExecute);
                }
                return lowerAddressSelectionChangedCommand;
            }
        }
        /// <summary>
        /// A numeric lower address narrows the upper list to lower..31. For example, "5" gives
        /// "5".."31", which is 27 entries. Text that does not parse, such as a cleared box,
        /// restores both lists to the full 0..31.
        /// </summary>
        private void LowerAddressSelectionChangedExecute(object a)
        {
            if (int.TryParse(LowerAddress, out int lowerAddress))
            {
                List<string> LowerToUpperAddressesList = new List<string>();
                for (int i = lowerAddress; i < AddressesCount; i++)
                {
                    LowerToUpperAddressesList.Add(i.ToString());
                }
                UpperAddressesList = LowerToUpperAddressesList;
            }
            else
            {
                List<string> LowerToUpperAddressesList = new List<string>();
                for (int i = MinAddress; i < AddressesCount; i++)
                {
                    LowerToUpperAddressesList.Add(i.ToString());
                }
                UpperAddressesList = LowerToUpperAddressesList;

                List<string> UpperToLowerAddressesList = new List<string>();
                for (int i = MinAddress; i < AddressesCount; i++)
                {
                    UpperToLowerAddressesList.Add(i.ToString());
                }
                LowerAddressesList = UpperToLowerAddressesList;
            }
        }

        public ICommand UpperAddressSelectionChangedCommand
        {
            get
            {
                if (upperAddressSelectionChangedCommand == null)
                {
                    upperAddressSelectionChangedCommand = new RelayCommand(UpperAddressSelectionChangedExecute);
                }
                return upperAddressSelectionChangedCommand;
            }
        }
        /// <summary>
        /// A numeric upper address narrows the lower list to 0..upper inclusive. For example, "10"
        /// gives "0".."10", which is 11 entries. Text that does not parse restores only the lower
        /// list.
        /// </summary>
        private void UpperAddressSelectionChangedExecute(object a)
        {
            if (int.TryParse(UpperAddress, out int upperAddress))
            {
                List<string> UpToLowerAddressesList = new List<string>();
                for (int i = MinAddress; i <= upperAddress; i++)
                {
                    UpToLowerAddressesList.Add(i.ToString());
                }
                LowerAddressesList = UpToLowerAddressesList;
            }
            else
            {
                List<string> UpToLowerAddressesList = new List<string>();
                for (int i = MinAddress; i < AddressesCount; i++)
                {
                    UpToLowerAddressesList.Add(i.ToString());
                }
                LowerAddressesList = UpToLowerAddressesList;
            }
        }

        public ICommand LowerBaudRateSelectionChangedCommand
        {
            get
            {
                if (lowerBaudRateSelectionChangedCommand == null)
                {
                    lowerBaudRateSelectionChangedCommand = new RelayCommand(LowerBaudRateSelectionChangedExecute);
                }
                return lowerBaudRateSelectionChangedCommand;
            }
        }
        /// <summary>
        /// The rates come from the currently ticked series. A numeric lower bound keeps only rates
        /// at or above it in the upper list; for example, 9600 drops every smaller rate. Text that
        /// does not parse restores both lists in full.
        /// </summary>
        private void LowerBaudRateSelectionChangedExecute(object a)
        {
            List<int> BaudRateList = CreateBaudRateList();

            if (int.TryParse(LowerBaudRate, out int BaudRate))
            {
                List<string> LowerToUpperBaudRateList = new List<string>();
                foreach (int br in BaudRateList)
                {
                    if (br >= BaudRate)
                    {
                        LowerToUpperBaudRateList.Add(br.ToString());
                    }
                }
                UpperBaudRateList = LowerToUpperBaudRateList;
            }
            else
            {
                LowerBaudRateList = new List<string>(BaudRateList.Select((rate) => rate.ToString()));
                UpperBaudRateList = new List<string>(BaudRateList.Select((rate) => rate.ToString()));
            }
        }

        public ICommand UpperBaudRateSelectionChangedCommand
        {
            get
            {
                if (upperBaudRateSelectionChangedCommand == null)
                {
                    upperBaudRateSelectionChangedCommand = new RelayCommand(UpperBaudRateSelectionChangedExecute);
                }
                return upperBaudRateSelectionChangedCommand;
            }
        }
        /// <summary>
        /// A numeric upper bound keeps only rates at or below it in the lower list. Text that does
        /// not parse restores the lower list only, and the upper list is left as it was.
        /// </summary>
        private void UpperBaudRateSelectionChangedExecute(object a)
        {
            List<int> BaudRateList = CreateBaudRateList();

            if (int.TryParse(UpperBaudRate, out int BaudRate))
            {
                List<string> UpToLowerBaudRate = new List<string>();
                foreach (int br in BaudRateList)
                {
                    if (br <= BaudRate)
                    {
                        UpToLowerBaudRate.Add(br.ToString());
                    }
                }
                LowerBaudRateList = UpToLowerBaudRate;
            }
            else
            {
                LowerBaudRateList = new List<string>(BaudRateList.Select((rate) => rate.ToString()));
            }
        }

        public ICommand ExpandedCommand
        {
            get
            {
                if (expandedCommand == null)
                {
                    expandedCommand = new RelayCommand(ExpandedExecute);
                }
                return expandedCommand;
            }
        }
        /// <summary>
        /// Chooses the advanced-settings tab when the panel expands. The RS tab is chosen only when
        /// RS is ticked and LAN is not; every other case, including both ticked, opens the LAN tab.
        /// </summary>
        private void ExpandedExecute(object a)
        {
            if (LANItemIsSelected)
            {
                AdvancedTabSelectedIndex = (int)ESpecificProp.LAN;
                return;
            }
            if (RSItemIsSelected)
            {
                AdvancedTabSelectedIndex = (int)ESpecificProp.RS;
            }
            else
            {
                AdvancedTabSelectedIndex = (int)ESpecificProp.LAN;
            }
        }

        /// <summary>
        /// Hidden in Initialization and toggled by the scanner through UpdateProgressVisibility.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get { return progressVisibility; }
            set { progressVisibility = value; OnPropertyChanged(nameof(ProgressVisibility)); }
        }
        public int CurrentProgress
        {
            get { return currentProgress; }
            set { currentProgress = value; OnPropertyChanged(nameof(CurrentProgress)); }
        }
        #endregion //Commands

        #region Scanning Callbacks
        /// <summary>
        /// Passed to the scanner as its HasToStop delegate, which it calls to learn whether the
        /// user or StopScanningEvent has asked it to stop.
        /// </summary>
        private bool UserStopScanning()
        {
            return StopScanning;
        }
        /// <summary>
        /// Called from the scanner's side, so both progress bars are updated through
        /// BeginInvokeDispatcher, which queues the work without waiting for it.
        /// </summary>
        private void UpdateProgressValue(int progressValue)
        {
            SynchronizeDispatcher.BeginInvokeDispatcher(() =>
            {
                CurrentProgress = progressValue;                            //Change whiting window progress bar
                TaskbarMenuHelper.SetProgressValue(progressValue);          //Change taskbar progress bar
            });
        }
        /// <summary>
        /// False maps to Hidden rather than Collapsed, so the bar keeps its layout space while it
        /// is not shown.
        /// </summary>
        private void UpdateProgressVisibility(bool visibility)
        {
            void action()
            {
                if (visibility)
                {
                    ProgressVisibility = Visibility.Visible;
                }
                else
                {
                    ProgressVisibility = Visibility.Hidden;
                }
            }
            SynchronizeDispatcher.BeginInvokeDispatcher(action);
        }
        /// <summary>
        /// The scanner's final callback. It shows the completion text and publishes that scanning
        /// has ended, then queues the reset. The reset sleeps on its own thread, so the dispatcher
        /// is not blocked during the delay.
        /// </summary>
        private void GetResultByCallBack(IEnumerable<IEnumerable<Tuple<IDeviceProp, string, int>>> familiesDevices)
        {
            void action()
            {
                ScannedDetails = ScanningCompleted;

                //Fire Scanning State Change Event
                PublishScanningStateChangeEvent(false);


                void resetScanState()
                {
                    new Thread(() =>
                    {
                        // After the 1500 ms pause it zeroes and hides the progress bar, then,
                        // under the mutex, unlocks the panel, clears both scan flags, restores the
                        // Start Scan title and clears the status line and scanned values.
                        Thread.Sleep(DelayProgressBar);
                        UpdateProgressValue(0);
                        UpdateProgressVisibility(false);
                        ScanButtonChangeStateMutes.WaitOne();
                        SelectionEnabled = true;
                        // Discovery is restored from the LAN tick alone, not by running the
                        // interface rules again.
                        DiscoveryEnable = LANItemIsSelected;
                        IsScanning = false;
                        StopScanning = false;
                        ScanButtonTitle = StartScanTitle;
                        ScannedDetails = string.Empty;
                        ScannedBaudRate = string.Empty;
                        ScannedLanguage = string.Empty;
                        ScannedResource = string.Empty;
                        ScannedAddress = string.Empty;
                        ScanButtonChangeStateMutes.ReleaseMutex();
                    }).Start();
                }
                SynchronizeDispatcher.BeginInvokeDispatcher(resetScanState);

            }
            SynchronizeDispatcher.BeginInvokeDispatcher(action);
        }
        #endregion //Scanning Callbacks

        #region Private Functions
        /// <summary>
        /// Both the scan start and any future caller build the filter through
        /// SetUserFiltrationSelection.
        /// </summary>
        private AutoDetectOptions CreateFiltration()
        {
            return SetUserFiltrationSelection();
        }
        /// <summary>
        /// Copies every tick into a new AutoDetectOptions object. Discovery methods are passed only
        /// when LAN or Modbus is ticked, and each address or baud bound is passed only when its
        /// text parses, so an empty or non-numeric bound leaves that option unset.
        /// </summary>
        private AutoDetectOptions SetUserFiltrationSelection()
        {
            AutoDetectOptions options = new AutoDetectOptions();
            options.SetSeriesOpt(GenesysItemIsSelected, GenesysPlusItemIsSelected, ZPlusItemIsSelected);
            options.SetInterfaceOpt(LANItemIsSelected, USBItemIsSelected, RSItemIsSelected, EtherCATItemIsSelected, ModbusItemIsSelected, GPIBItemIsSelected);
            options.SetLanguageOpt(SCPIItemIsSelected, GENItemIsSelected, RegistersItemIsSelected, SDOPDOItemIsSelected);
            if (LANItemIsSelected || ModbusItemIsSelected)
            {
                options.SetDiscoverDevicesOpt(IsmDNSScan, IsVXIScan, IsARPScan);
            }

            if (!string.IsNullOrEmpty(LowerAddress))
            {
                if (int.TryParse(LowerAddress, out int parsedLowerAddress))
                {
                    options.SetMinAddressOpt(parsedLowerAddress);
                }
            }
            if (!string.IsNullOrEmpty(UpperAddress))
            {
                if (int.TryParse(UpperAddress, out int parsedUpperAddress))
                {
                    options.SetMaxAddressOpt(parsedUpperAddress);
                }
            }
            if (!string.IsNullOrEmpty(LowerBaudRate))
            {
                if (int.TryParse(LowerBaudRate, out int parsedLowerBaudRate))
                {
                    options.SetLowBaudRateOpt(parsedLowerBaudRate);
                }
            }
            if (!string.IsNullOrEmpty(UpperBaudRate))
            {
                if (int.TryParse(UpperBaudRate, out int parsedUpperBaudRate))
                {
                    options.SetHighBaudRateOpt(parsedUpperBaudRate);
                }
            }
            return options;
        }

        /// <summary>
        /// Every interface and language is switched on here, so the available RS baud rates depend
        /// only on the ticked series.
        /// </summary>
        private List<int> CreateBaudRateList()
        {
            AutoDetectOptions options = new AutoDetectOptions();
            options.SetSeriesOpt(GenesysItemIsSelected, GenesysPlusItemIsSelected, ZPlusItemIsSelected);
            options.SetInterfaceOpt(true, true, true, true, true, true);
            options.SetLanguageOpt(true, true, true, true);
            return options.GetRSBaudRateArray().ToList();
        }

        /// <summary>
        /// Called on every interface change. It refills both baud lists with every rate for the
        /// current series and sets both bounds to null.
        /// </summary>
        private void UpdateBaudRateList()
        {
            List<int> BaudRateList = CreateBaudRateList();

            LowerBaudRateList = new List<string>(BaudRateList.Select((BaudRate) => BaudRate.ToString()));
            UpperBaudRateList = new List<string>(BaudRateList.Select((BaudRate) => BaudRate.ToString()));
            LowerBaudRate = null;
            UpperBaudRate = null;
        }
        /// <summary>
        /// Builds the GPIB tooltip from the two VISA availability flags. Both missing gives the
        /// combined warning, one missing gives that library's warning, and none missing gives null.
        /// </summary>
        private static string GetGPIBNotInstalledMessage()
        {
            if ((!AssemblyManager.IVIVisaAvialable) && (!AssemblyManager.NIVisaAvialable))
            {
                return UserWarnings.IVIAndNIVisaNotInstalled;
            }
            else if (!AssemblyManager.IVIVisaAvialable)
            {
                return UserWarnings.IVIVisaNotInstalled;
            }
            else if (!AssemblyManager.NIVisaAvialable)
            {
                return UserWarnings.NIVisaNotInstalled;
            }

            return null;
        }
        #endregion //Private Functions

        #region Event Subscriber
        /// <summary>
        /// Counts the GPIB resources reported and shows them under the GPIB interface name.
        /// </summary>
        private void FireOnFoundIEEEDevices(object sender, FoundIEEEDevicesEvent e)
        {
            string Protocol = Enum.GetName(typeof(EInterface), EInterface.GPIB);
            UpdateFoundDevices(e.AvailableResources.Count(), Protocol);
        }
        /// <summary>
        /// This handler and the ones below skip a null list, so the status line keeps its previous
        /// text when a result carries no list.
        /// </summary>
        private void FireOnFoundModbusDevices(object sender, FoundModbusDevicesEvent e)
        {
            if (e.AvailableDevicesIP != null)
            {
                string Protocol = Enum.GetName(typeof(EInterface), EInterface.Modbus);
                UpdateFoundDevices(e.AvailableDevicesIP.Count(), Protocol);
            }
        }
        private void FireOnFoundEtherCATDevices(object sender, FoundEtherCATDevicesEvent e)
        {
            if (e.AvailableDevices != null)
            {
                string Protocol = Enum.GetName(typeof(EInterface), EInterface.EtherCAT);
                UpdateFoundDevices(e.AvailableDevices.Count(), Protocol);
            }
        }
        /// <summary>
        /// The RS label adds RSExtension to the enum name, matching the interface text
        /// UpdateScanDetails shows for RS.
        /// </summary>
        private void FireOnFoundRSDevices(object sender, FoundRSDevicesEvent e)
        {
            if (e.AvailableDevicesCOMPort != null)
            {
                string Protocol = Enum.GetName(typeof(EInterface), EInterface.RS) + RSExtension;
                UpdateFoundDevices(e.AvailableDevicesCOMPort.Count(), Protocol);
            }
        }
        private void FireOnFoundUSBDevices(object sender, FoundUSBDevicesEvent e)
        {
            if (e.AvailableDevicesCOMPort != null)
            {
                string Protocol = Enum.GetName(typeof(EInterface), EInterface.USB);
                UpdateFoundDevices(e.AvailableDevicesCOMPort.Count(), Protocol);
            }
        }
        private void FireOnFoundVXI11Devices(object sender, FoundVXI11DevicesEvent e)
        {
            if (e.AvailableDevicesIP != null)
            {
                string Protocol = VXI11Title;
                UpdateFoundDevices(e.AvailableDevicesIP.Count(), Protocol);
            }
        }
        private void FireOnFoundmDNSDevices(object sender, FoundmDNSDevicesEvent e)
        {
            if (e.AvailableDevicesIP != null)
            {
                string Protocol = mDNSTitle;
                UpdateFoundDevices(e.AvailableDevicesIP.Count(), Protocol);
            }
        }
        private void FireOnFoundARPDevices(object sender, FoundARPDevicesEvent e)
        {
            if (e.AvailableDevicesIP != null)
            {
                string Protocol = ARPTitle;
                UpdateFoundDevices(e.AvailableDevicesIP.Count(), Protocol);
            }
        }
        /// <summary>
        /// Stores the reported baud rate, with null or empty becoming "". The status line is then
        /// redrawn with it.
        /// </summary>
        private void FireOnBaudRateChanged(object sender, BaudRateChangedEvent e)
        {
            if (!string.IsNullOrEmpty(e.BaudRate))
            {
                ScannedBaudRate = e.BaudRate;
            }
            else
            {
                ScannedBaudRate = "";
            }
            UpdateScanDetails();
        }
        /// <summary>
        /// A new resource clears the language and baud rate, so values from the previous port are
        /// not shown against the new one. An empty resource clears only the resource itself.
        /// </summary>
        private void FireOnResourceChanged(object sender, ResourceChangedEvent e)
        {
            if (!string.IsNullOrEmpty(e.Resource))
            {
                ScannedResource = e.Resource;
                ScannedLanguage = string.Empty;
                ScannedBaudRate = string.Empty;
            }
            else
            {
                ScannedResource = string.Empty;
            }
            UpdateScanDetails();
        }
        /// <summary>
        /// A null language clears the stored text. Otherwise the enum member's name is stored for
        /// the status line.
        /// </summary>
        private void FireOnLanguageChanged(object sender, LanguageChangedEvent e)
        {
            if (e.Language.HasValue)
            {
                ScannedLanguage = Enum.GetName(typeof(ELanguage), e.Language);
            }
            else
            {
                ScannedLanguage = string.Empty;
            }
            UpdateScanDetails();
        }
        /// <summary>
        /// Null or empty becomes an empty address, so the line ends at "Address " until a value
        /// arrives.
        /// </summary>
        private void FireOnAddressChanged(object sender, AdressChangedEvent e)
        {
            if (!string.IsNullOrEmpty(e.Address))
            {
                ScannedAddress = e.Address;
            }
            else
            {
                ScannedAddress = string.Empty;
            }
            UpdateScanDetails();
        }
        /// <summary>
        /// Switching interface clears the language, resource and baud rate, but keeps the last
        /// address until the next address event.
        /// </summary>
        private void FireOnInterfaceChange(object sender, InterfaceChangedEvent e)
        {
            ScannedInterface = e.Interface;
            ScannedLanguage = string.Empty;
            ScannedResource = string.Empty;
            ScannedBaudRate = string.Empty;
            UpdateScanDetails();
        }
        /// <summary>
        /// Found devices are not kept here. Each device chain is published straight to the device
        /// table.
        /// </summary>
        private void FireOnDeviceFound(object sender, DeviceFoundEvent e)
        {
            PublishAddTableDeviceEvent(e.DevicesChain);
        }
        /// <summary>
        /// Raises the same flag as the Stop Scan button but leaves the title unchanged. The boolean
        /// argument is not read.
        /// </summary>
        private void FireOnStopScanningEvent(bool a)
        {
            StopScanning = true;
        }
        /// <summary>
        /// Published with true when a scan starts and with false from GetResultByCallBack when it
        /// completes.
        /// </summary>
        private void PublishScanningStateChangeEvent(bool state)
        {
            EventsManager.Instance.eventHanlder.GetEvent<ScanningStateChangeEvent>().Publish(state);
        }
        #endregion //Fire Events

        #region Interface
        /// <summary>
        /// The base class is initialised first, then the defaults, then the stop-event
        /// subscription, and last the validation delegate, so validation starts with the initial
        /// values already in place.
        /// </summary>
        public async override Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            Initialization();
            WireUpEvents();
            AddValidationDelegate(Validation);
        }
        #endregion //Interface
    }
}
