using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using StringTable;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.AutoDetection;
using VirtualControlPanel.AutoDetection.COMPorts;
using VirtualControlPanel.AutoDetection.EtherCAT;
using VirtualControlPanel.AutoDetection.Events;
using VirtualControlPanel.AutoDetection.VISA;
using VirtualControlPanel.CoreHelpers.AssemblyDependent;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Helpers;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Products.DC;

namespace AutoDetection
{
    /// <summary>
    /// Base class for a background scan. Derived classes supply the per-interface read timeout
    /// read/write and the address sweep for each transport, while this class orders the stages,
    /// weights the progress and raises the events.
    /// </summary>
    internal abstract class DeviceDetectorBase
    {
        /// <summary>
        /// Select Instrument command
        /// </summary>
        protected const string InstSelectPrefix = "inst:nsel ";
        /// <summary>
        /// Select Instrument query
        /// </summary>
        protected const string InstSelectQuery = "inst:nsel?";
        protected const string ModelCode71 = "71";
        protected const string Code3 = "3";
        protected const string ModelCode8196 = "8196";
        protected const string Code50 = "50";
        protected const string Code3B = "3";
        protected const string Code1 = "1";
        protected const string AddressPrefix = "adr ";
        /// <summary>
        /// IDN Command
        /// </summary>
        protected const string IdentifyQuery = "*idn?";

        /// <summary>
        /// REVISION Command
        /// </summary>
        protected const string RevisionQuery = "rev?";

        protected const string IdnQuery = "idn?";

        protected const string LambdaText = "lambda";

        /// <summary>
        /// Delimiter
        /// </summary>
        protected const string LineTerminator = "\r\n";
        protected const int ResponseBufferSize = 200;
        protected const int ShortRetryLimit = 20;

        /// <summary>
        /// Pause after each write in TryCheckDevice, applied only while CurrentStage is
        /// ScanStage.Ieee.
        /// </summary>
        protected const int ShortDelayMs = 10;
        /// <summary>
        /// Running percentage that ProbeEtherCatTree reports; backgroundWorker_DoWork resets it to
        /// 0, and within this class only ProbeEtherCatTree adds ProgressStep to it.
        /// </summary>
        protected double ProgressPercent;

        protected const int LongDelayMs = 100;

        #region Public Variables
        /// <summary>
        /// Created on first use by GetAddressStatus; read it through that method so it is never
        /// null.
        /// </summary>
        protected Dictionary<int, bool> AddressStatus;
        /// <summary>
        /// One entry per resource or EtherCAT adapter that produced at least one device.
        /// ProbeAddress and ProbeEtherCatTree append to it, and the whole list goes to the
        /// devices-found callback when the scan ends. Nothing in this class clears it between
        /// scans.
        /// </summary>
        protected List<IEnumerable<Tuple<IDeviceProp, string, int>>> DeviceGroups;
        /// <summary>
        /// Timeout in milliseconds that TryCheckDevice, TryCheckIdn and ReadIdentity pass to
        /// ReadResponse. SetInterface or ApplyIeeeReadTimeout must set it for the current transport
        /// first; otherwise it keeps the previous transport's value, or 0.
        /// </summary>
        protected int ReadTimeout;
        protected int IdnTimeout;
        /// <summary>
        /// Timeout in milliseconds for the language-query reply in QueryLanguageResponse.
        /// </summary>
        protected int QueryTimeout;
        protected int ProbeDelay;
        /// <summary>
        /// Milliseconds that WaitMilliseconds spins before the input is flushed in
        /// ReadRegisterString and QueryLanguageResponse.
        /// </summary>
        protected int SettleDelay;
        /// <summary>
        /// Built once by getBackgroundWorker, with DoWork attached once, and reused by every
        /// StartScan.
        /// </summary>
        protected BackgroundWorker ScanWorker;
        protected VxiDiscovery CurrentVxiDiscovery;
        /// <summary>
        /// Source of every address list, baud-rate list and enable flag read by the Get and Is
        /// helpers below.
        /// </summary>
        private readonly AutoDetectOptions _autoDetectOptions;
        /// <summary>
        /// Sum of the weights of the enabled transports, set by SetPathParameter. The probe stages
        /// divide their cumulative weights by it to get percentages.
        /// </summary>
        protected int TotalWeight;
        /// <summary>
        /// Per-transport weights from SetPathParameter. Each is assigned only when its transport is
        /// enabled, so a disabled one keeps its previous value, which is 0 before the first scan.
        /// </summary>
        protected int LanWeight;
        protected int EtherCatWeight;
        protected int IeeeWeight;
        protected int ModbusWeight;
        protected int RsWeight;
        protected int UsbWeight;
        /// <summary>
        /// Percentage worth of one unit of weight, 100 / TotalWeight; ProbeEtherCatTree adds it
        /// once per adapter.
        /// </summary>
        protected double ProgressStep;
        /// <summary>
        /// Transport being probed. ReadResponse, TryCheckDevice and ReadRegisterString change their
        /// behavior on it, so each Probe stage sets it before any I/O.
        /// </summary>
        protected ScanStage CurrentStage;
        /// <summary>
        /// Access opened by the last successful TryOpen call. WriteAscii, ReadResponse, ReadBytes,
        /// IsAccessOpen and CloseAccess all act on it, so only one resource is in use at a time.
        /// </summary>
        protected IBaseDeviceAccess ActiveAccess;

        /// <summary>
        /// Delegate polled by IsCancellationRequested before each resource or adapter. Returning
        /// true ends the current stage's loop, and each later stage checks it again before its
        /// first item.
        /// </summary>
        private ContinuousScaaning _abord;
        /// <summary>
        /// Progress callback, invoked through ReportProgress with whole percentages.
        /// </summary>
        private Action<int> _onProgress;
        /// <summary>
        /// Scan-state callback; backgroundWorker_DoWork invokes it with true when the scan starts.
        /// </summary>
        private Action<bool> _onNofity;
        /// <summary>
        /// Callback that receives DeviceGroups when backgroundWorker_DoWork finishes.
        /// </summary>
        private Action<IEnumerable<IEnumerable<Tuple<IDeviceProp, string, int>>>> _onDeviceFound;
        /// <summary>
        /// Cache filled on first use by GetSupportedBaudRates.
        /// </summary>
        private IEnumerable<EBaudRate> _baudRates;

        /// <summary>
        /// Multicast handler lists, one per scan event. Only the Add and Remove helpers further
        /// down change them, and the matching Raise methods invoke them.
        /// </summary>
        private InterfaceChangedEventHandler _interfaceChangedEvent;
        private AdressChangedEventHandler _deviceAddressChangedEvent;
        private BaudRateChangedEventHandler _baudRateChangedEvent;
        private ResourceChangedEventHandler _modelChangedEvent;
        private LanguageChangedEventHandler _languageChangedEvent;
        private FoundmDNSDevicesEventHandler _foundmDNSDevicesEvent;
        private FoundARPDevicesEventHandler _foundARPDevicesEvent;
        private FoundVXI11DevicesEventHandler _foundVXI11DevicesEvent;
        private FoundUSBDevicesEventHandler _foundUSBDeviceCOMPortEvent;
        private FoundRSDevicesEventHandler _foundRSDeviceCOMPortEvent;
        private FoundEtherCATDevicesEventHandler _foundEtherCATResourceEvent;
        private FoundModbusDevicesEventHandler _foundModbusResourceEvent;
        private FoundIEEEDevicesEventHandler _foundGPIBResourceEvent;
        private DeviceFoundEventHandler _deviceFoundEvent;

        /// <summary>
        /// One lock per event, shared by that event's Subscribe and Unsubscribe methods.
        /// </summary>
        private object _aD_OnInterfaceChanged_locker = new object();
        private object _aD_OnDeviceAddressChanged_locker = new object();
        private object _baudRateChangedEvent_locker = new object();
        private object _aD_OnResourceChanged_locker = new object();
        private object _aD_OnLanguageChanged_locker = new object();
        private object _FoundmDNSDevicesEventHandler_locker = new object();
        private object _FoundARPDevicesEventHandler_locker = new object();
        private object _FoundVXI11DiscoveryEventHandler_locker = new object();
        private object _FoundUSBDevicesEventHandler_locker = new object();
        private object _FoundRSDevicesEventHandler_locker = new object();
        private object _FoundEtherCATDevicesEventHandler_locker = new object();
        private object _FoundModbusDevicesEventHandler_locker = new object();
        private object _FoundIEEEDevicesEventHandler_locker = new object();
        private object _DeviceFoundEventHandler_locker = new object();

        #endregion

        #region Abstract Methods

        /// <summary>
        /// SetInterface copies the LAN, RS or USB getter into ReadTimeout, and ApplyIeeeReadTimeout
        /// copies the IEEE one.
        /// </summary>
        protected abstract int GetLanReadTimeout();

        protected abstract void SetLanReadTimeout(int value);

        protected abstract int GetRsReadTimeout();

        protected abstract void SetRsReadTimeout(int value);

        protected abstract int GetUsbReadTimeout();

        protected abstract void SetUsbReadTimeout(int value);

        protected abstract int GetIeeeReadTimeout();

        protected abstract void SetIeeeReadTimeout(int value);

        /// <summary>
        /// Each Discover method sweeps the given addresses on one resource and returns the devices
        /// found. The resource is an IP, a COM port, a GPIB resource or a Modbus address, named by
        /// the second argument. ProbeAddress calls Count on the result, enumerates it several times
        /// and stores it. An empty materialized collection is therefore the way to report nothing,
        /// and a lazy query would rerun the sweep on each pass.
        /// </summary>
        protected abstract IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverLanDevices(IEnumerable<int> AddressesArray, string AliasDevice);

        protected abstract IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverRsDevices(IEnumerable<int> AddressesArray, string AliasDevice);

        protected abstract IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverUsbDevices(IEnumerable<int> AddressesArray, string AliasDevice);

        protected abstract IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverIeeeDevices(IEnumerable<int> AddressesArray, string AliasDevice);

        protected abstract IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverModbusDevices(IEnumerable<int> AddressesArray, string AliasDevice);

        #endregion Abstract Methods

        #region Constructors

        /// <summary>
        /// LogOptions calls the Get and Is helpers, which read _autoDetectOptions, so the field
        /// must be assigned before that call.
        /// </summary>
        public DeviceDetectorBase(AutoDetectOptions autoDetectOptions)
        {
            AppLogger.LogInfo(EncodedStrings.CachedString5());

            _autoDetectOptions = autoDetectOptions;
            LogOptions(_autoDetectOptions);

        }

        #endregion Constructors

        #region Get UI Information

        #region Get Common Information

        protected Dictionary<int, bool> GetAddressStatus()
        {
            if (AddressStatus == null)
            {
                AddressStatus = new Dictionary<int, bool>();
            }

            return AddressStatus;
        }

        /// <summary>
        /// Lazy creation means callers never see null; the same list is returned on every call, so
        /// additions accumulate in it.
        /// </summary>
        protected List<IEnumerable<Tuple<IDeviceProp, string, int>>> GetDeviceGroups()
        {
            if (DeviceGroups == null)
            {
                DeviceGroups = new List<IEnumerable<Tuple<IDeviceProp, string, int>>>();
            }

            return DeviceGroups;
        }

        protected VxiDiscovery GetVxiDiscovery()
        {
            if (CurrentVxiDiscovery == null)
            {
                CurrentVxiDiscovery = new VxiDiscovery();
            }

            return CurrentVxiDiscovery;
        }

        /// <summary>
        /// Select speeds from UI
        /// </summary>
        /// <returns>int[] selected speeds</returns>
        protected int[] GetAllBaudRates()
        {
            // Returns the options' array as is; LogOptions only prints it.
            return _autoDetectOptions.GetAllBaudRateArray();
        }

        /// <summary>
        /// SetPathParameter counts the same options array directly and uses the count as the RS
        /// baud-rate factor.
        /// </summary>
        protected IEnumerable<int> GetRsBaudRates()
        {
            return _autoDetectOptions.GetRSBaudRateArray();
        }

        /// <summary>
        /// Checks the series type in order: a Genesys product follows the Genesys option, a
        /// Genesys+ DC product the Genesys+ option, and a Z+ product the Z+ option. Any other
        /// series type returns false, which makes CreateDeviceTuple drop the device.
        /// </summary>
        protected bool IsProductEnabled(ISeries series)
        {
            if (series is GenesysProduct)
            {
                return _autoDetectOptions.IsGenesysOptEnable();
            }
            else if (series is GenesysPlusDCProduct)
            {
                return _autoDetectOptions.IsGenesysPlusOptEnable();
            }

            return series is ZPlusProduct && _autoDetectOptions.IsZPlusOptEnable();
        }
        /// <summary>
        /// Select addresses from UI
        /// </summary>
        /// <returns>selected addresses</returns>
        protected IEnumerable<int> GetAddresses()
        {
            // ToArray takes a snapshot, so enumerating the result again in ProbeAddress or
            // LogOptions does not query the options again.
            return _autoDetectOptions.GetAddressArray().ToArray();
        }

        protected bool IsArpEnabled()
        {
            return _autoDetectOptions.IsARPOptEnable();
        }

        /// <summary>
        /// Select Enablility of VXI11
        /// </summary>
        /// <returns>selected Enablility</returns>
        protected bool IsVxiEnabled()
        {
            return _autoDetectOptions.IsVXIOptEnable();
        }

        protected bool IsMdnsEnabled()
        {
            return _autoDetectOptions.IsmDNSOptEnable();
        }

        protected bool IsLanEnabled()
        {
            return _autoDetectOptions.IsLANOptEnable();
        }

        protected bool IsUsbEnabled()
        {
            return _autoDetectOptions.IsUSBOptEnable();
        }

        protected bool IsIeeeEnabled()
        {
            return _autoDetectOptions.IsIEEEOptEnable();
        }

        /// <summary>
        /// Select Enablility of Modbus
        /// </summary>
        /// <returns>selected Enablility</returns>
        protected bool IsModbusEnabled()
        {

            return _autoDetectOptions.IsModbusOptEnable();
        }

        protected bool IsEtherCatEnabled()
        {
            return _autoDetectOptions.IsEtherCATOptEnable();
        }

        protected bool IsRegistersEnabled()
        {
            return _autoDetectOptions.IsRegistersOptEnable();
        }

        protected bool IsSdoPdoEnabled()
        {
            return _autoDetectOptions.IsSDOPDOOptEnable();
        }

        protected bool IsRsEnabled()
        {
            return _autoDetectOptions.IsRSOptEnable();
        }
        protected bool IsScpiEnabled()
        {
            return _autoDetectOptions.IsSCPIOptEnable();
        }

        protected bool IsGenEnabled()
        {
            return _autoDetectOptions.IsGENOptEnable();
        }
        /// <summary>
        /// Select Enablility of Genesys Optimization
        /// </summary>
        /// <returns>selected Enablility</returns>
        protected bool IsGenesysEnabled()
        {
            return _autoDetectOptions.IsGenesysOptEnable();
        }

        protected bool IsZPlusEnabled()
        {
            return _autoDetectOptions.IsZPlusOptEnable();
        }

        /// <summary>
        /// Select Enablility of Genesys+ Optimization
        /// </summary>
        /// <returns>selected Enablility</returns>
        protected bool IsGenesysPlusEnabled()
        {
            return _autoDetectOptions.IsGenesysPlusOptEnable();
        }

        #endregion Get Common Information

        #endregion Get UI Information

        #region Comm Methods
        /// <summary>
        /// Asks AccessHelper for an access matching the description and makes it current. Returns
        /// false when the helper returns null, and in that case ActiveAccess keeps whatever it held
        /// before.
        /// </summary>
        private bool SetCommMethod(IDeviceProp deviceProp)
        {
            var BaseAccess = AccessHelper.GetBaseAccess(deviceProp);

            if (BaseAccess != null)
            {
                ActiveAccess = BaseAccess;
                return true;
            }

            return false;
        }

        protected bool TryOpenLan(string ipAddress)
        {
            // Every TryOpen method describes the resource with ESeries.NONE, because the series is
            // known only after a revision is read. CreateDeviceTuple later builds the final
            // description with the resolved series.
            LANDevice dev = new LANDevice(ESeries.NONE, ipAddress);
            return SetCommMethod(dev);
        }

        protected bool TryOpenRs(string baudRate, string comPort)
        {
            EBaudRate speed = BaudRateHelper.ConvertStrToEBaudRate(baudRate).Value;
            // Serial accesses, RS here and USB below, are opened with ELanguage.GEN. The language
            // recorded for a found device is the one the derived class passes to
            // CreateDeviceTuple.
            RSDevice dev = new RSDevice(ESeries.NONE, comPort, speed, ELanguage.GEN);
            return SetCommMethod(dev);
        }

        protected bool TryOpenUsb(string comPort)
        {
            USBDevice dev = new USBDevice(ESeries.NONE, comPort, ELanguage.GEN);
            return SetCommMethod(dev);
        }

        /// <summary>
        /// ProbeEtherCatTree opens one access per adapter with no slave address, then points it at
        /// each slave through SetEtherCatAddress.
        /// </summary>
        protected bool TryOpenEtherCat(string interfaceName, string address = null)
        {
            EtherCATDevice dev = new EtherCATDevice(ESeries.NONE, address, interfaceName);
            return SetCommMethod(dev);
        }

        protected void SetEtherCatAddress(uint address)
        {
            // Applies only when the current access is an EtherCAT access; with any other access
            // the call does nothing.
            if (ActiveAccess is IBaseEtherCATDeviceAccess etherCATDevice)
            {
                etherCATDevice.SetEtherCATAddress(address);
            }
        }

        protected bool TryOpenIeee(string ipAddress)
        {
            IEEEDevice dev = new IEEEDevice(ESeries.NONE, ipAddress);
            return SetCommMethod(dev);
        }

        protected bool TryOpenIeeeDevice(string ipAddress)
        {
            IEEEDevice dev = new IEEEDevice(ESeries.NONE, ipAddress);
            return SetCommMethod(dev);
        }

        protected bool TryOpenModbus(string ipAddress)
        {
            ModbusDevice dev = new ModbusDevice(ESeries.NONE, ipAddress);
            return SetCommMethod(dev);
        }

        #endregion

        #region Communication

        /// <summary>
        /// Close port
        /// </summary>
        protected bool CloseAccess()
        {
            // Removes the access from AccessHelper by its key but leaves ActiveAccess set, so a
            // second call removes the same key again and still returns true. It returns false only
            // while ActiveAccess is null.
            if (ActiveAccess != null)
            {
                AccessHelper.Remove(ActiveAccess.Key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if port is opened.
        /// </summary>
        /// <returns>true: port is open, false: port is not open</returns>
        protected bool IsAccessOpen()
        {
            // Throws NullReferenceException while ActiveAccess is null; each caller in this class
            // runs it only after a TryOpen call returned true.
            return ActiveAccess.IsOpen();
        }

        /// <summary>
        /// Write command.
        /// </summary>
        /// <param name="msg">command message</param>
        protected void WriteAscii(string msg)
        {
            // Encoding.ASCII turns any character outside 0–127 into '?'. Nothing is appended, so
            // any terminator must already be part of msg.
            var message = Encoding.ASCII.GetBytes(msg);
            ActiveAccess.IOAccess.WriteData(message);
        }

        /// <summary>
        /// Read from port.
        /// </summary>
        /// <returns>received data</returns>
        protected byte[] ReadResponse(int timeOut)
        {
            // Polls the access every 2 ms and appends each chunk to totalData until the text ends
            // in CR or LF, or after the first chunk in the IEEE stage. The timeout counts from the
            // last chunk received, not from the call, so a reply that trickles in can take longer
            // than timeOut in total. Example with timeOut 500: no bytes arrive until 300 ms, then
            // one chunk without CR or LF, then nothing; the call returns null at about 800 ms.
            int inBufferCount;
            byte[] data;
            string totalData = string.Empty;
            DateTime lastReadNonZeroBytes = DateTime.Now;
            do
            {
                inBufferCount = ActiveAccess.IOAccess.GetByteToRead();

                if (inBufferCount > 0)
                {
                    data = new byte[inBufferCount];

                    ActiveAccess.IOAccess.ReadData(ref data);

                    // A null buffer after ReadData ends the read with null, discarding any chunks
                    // already collected.
                    if (data == null)
                        return null;

                    totalData += Encoding.ASCII.GetString(data);

                    // A reply is complete once it ends in CR or LF. In the IEEE stage
                    // (ScanStage.Ieee) the first non-empty chunk is returned as is, because a GPIB
                    // read may not carry a line ending.
                    if (totalData[totalData.Length - 1] == '\r' || totalData[totalData.Length - 1] == '\n' ||
                        CurrentStage == ScanStage.Ieee)
                    {
                        // The whole accumulated text is returned, terminator included. Callers
                        // either trim it or rely on int.TryParse, which accepts trailing CR and LF
                        // as white space.
                        data = Encoding.ASCII.GetBytes(totalData);
                        return data;
                    }
                }

                // Check if there is available data for reading
                if (inBufferCount > 0)
                {
                    // if there still data received, update the timestamp of last reading
                    lastReadNonZeroBytes = DateTime.Now;
                }
                else
                {
                    // no data available for reading, check if the allocated time has been passed
                    if ((DateTime.Now - lastReadNonZeroBytes).TotalMilliseconds > timeOut)
                    {
                        // no response in time period, return empty array
                        return null;
                    }
                }

                // The short sleep keeps the loop from spinning while it waits for bytes.
                System.Threading.Thread.Sleep(2);
            }
            while (true);
        }

        /// <summary>
        /// The array passed by reference starts out holding the caller's encoded query. Whatever
        /// ReadData leaves in it is decoded as ASCII, every occurrence of one fixed string is
        /// removed, and the rest is re-encoded. A null left by ReadData gives null.
        /// </summary>
        protected byte[] ReadBytes(byte[] data)
        {
            ActiveAccess.IOAccess.ReadData(ref data);
            if (data != null)
            {
                string totalData = string.Empty;

                totalData += Encoding.ASCII.GetString(data);

                return Encoding.ASCII.GetBytes(totalData.Replace(EncodedStrings.CachedString6(), string.Empty));
            }

            return null;
        }
        #endregion Communication

        #region Device Dected Methods

        /// <summary>
        /// Collects candidate LAN addresses from up to three sources, depending on the options:
        /// VXI-11, mDNS and the ARP table. With none of them enabled it returns an empty sequence.
        /// </summary>
        protected IEnumerable<string> GetAllDeviceIds()
        {
            Dictionary<string, string> lanAvailableDevices = null, mdnsAvailableDevices = null;

            if (IsVxiEnabled())
            {
                // Each VXI-11 entry is flipped so that its value becomes the key; Add throws
                // ArgumentException if two entries share a value. The event receives the unflipped
                // values.
                lanAvailableDevices = DefaultValues.GetVxiDevices(true);
                var tmpDevices = new Dictionary<string, string>();
                foreach (var device in lanAvailableDevices)
                {
                    tmpDevices.Add(device.Value, device.Key);
                }
                RaiseVxi11DevicesFound(lanAvailableDevices.Values);
                lanAvailableDevices = tmpDevices;

                if (lanAvailableDevices != null && lanAvailableDevices.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString7(), lanAvailableDevices.Count));
                    foreach (var dev in lanAvailableDevices)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString8() + dev.Key + EncodedStrings.CachedString9() + dev.Value.Trim());
                    }
                }
            }

            if (IsMdnsEnabled())
            {
                // mDNS entries are flipped the same way, but through the indexer, so entries
                // sharing a value collapse and the last one wins instead of throwing.
                mdnsAvailableDevices = DiscoveryFacade.ScanFor(1500);
                var tmpDevices = new Dictionary<string, string>();
                foreach (var device in mdnsAvailableDevices)
                {
                    tmpDevices[device.Value] = device.Key;
                }
                RaiseMdnsDevicesFound(mdnsAvailableDevices.Values);
                mdnsAvailableDevices = tmpDevices;
                if (mdnsAvailableDevices != null && mdnsAvailableDevices.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString10(), mdnsAvailableDevices.Count));
                    foreach (var dev in mdnsAvailableDevices)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString8() + dev.Key + EncodedStrings.CachedString9() + dev.Value.Trim());
                    }
                }
            }

            IEnumerable<string> lookupAvailableDevices = null;
            if (IsArpEnabled())
            {
                // ARP entries arrive as plain strings; they are announced first, then logged, then
                // merged below.
                lookupAvailableDevices = IpHelper.GetArpEntries();

                RaiseArpDevicesFound(lookupAvailableDevices);

                if (lookupAvailableDevices != null && lookupAvailableDevices.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString11(), lookupAvailableDevices.Count()));
                    foreach (var dev in lookupAvailableDevices)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString8() + dev);
                    }
                }
            }

            var available_CommonDevices = new Dictionary<string, string>();
            // When both lists are present, they are merged on the flipped key, which is the
            // original value. ToLookup groups equal keys, and First keeps the VXI-11 entry because
            // it comes first in the Concat. The merged dictionary is then flipped back, so its
            // Values are the original values again; two merged entries with the same original key
            // make Add throw.
            if (lanAvailableDevices != null && lanAvailableDevices.Count > 0 && mdnsAvailableDevices != null && mdnsAvailableDevices.Count > 0)
            {
                available_CommonDevices = lanAvailableDevices.Concat(mdnsAvailableDevices).ToLookup(kvp => kvp.Key, kvp => kvp.Value)
                    .ToDictionary(group => group.Key, group => group.First());

                available_CommonDevices = this.changeDictionaryRelations(available_CommonDevices);
            }
            else if (lanAvailableDevices != null && lanAvailableDevices.Count > 0)
            {
                // A single source is flipped back on its own, which restores its original
                // key-value direction.
                available_CommonDevices = this.changeDictionaryRelations(lanAvailableDevices);
            }

            else if (mdnsAvailableDevices != null && mdnsAvailableDevices.Count > 0)
            {
                available_CommonDevices = this.changeDictionaryRelations(mdnsAvailableDevices);
            }

            // ARP entries seed a HashSet and the other values are added to it, so an address found
            // by several sources appears once. For example, ARP {A, B} and merged values {B, C}
            // give {A, B, C}. Without ARP entries the merged values are returned unchanged.
            if (lookupAvailableDevices != null && lookupAvailableDevices.Count() > 0)
            {
                var allDevices = new HashSet<string>(lookupAvailableDevices);
                foreach (var dev in available_CommonDevices.Values)
                {
                    allDevices.Add(dev);
                }
                return allDevices;
            }

            return available_CommonDevices.Values;
        }

        /// <summary>
        /// Swaps keys and values; Add throws ArgumentException when two entries share a value.
        /// </summary>
        private Dictionary<string, string> changeDictionaryRelations(Dictionary<string, string> devicesWithKey)
        {
            Dictionary<string, string> devicesWithValue = new Dictionary<string, string>();
            foreach (var dev in devicesWithKey)
            {
                devicesWithValue.Add(dev.Value, dev.Key);
            }
            return devicesWithValue;
        }

        /// <summary>
        /// Copies length items starting at index start; for example, {1,2,3,4,5} with start 1 and
        /// length 3 gives {2,3,4}. When start + length runs past the end, Array.Copy throws
        /// ArgumentException.
        /// </summary>
        protected IEnumerable<int> CopyRange(IEnumerable<int> array, int start, int length)
        {
            int[] result = new int[length];
            Array.Copy(array.ToArray(), start, result, 0, length);
            return result;
        }

        /// <summary>
        /// Writes one log line for each non-empty list and one for each enable flag; with null
        /// options only the first line is logged.
        /// </summary>
        private void LogOptions(AutoDetectOptions autoDetectOptions)
        {
            AppLogger.LogInfo(EncodedStrings.CachedString12());
            if (autoDetectOptions != null)
            {
                var _baudarray = GetAllBaudRates();
                if (_baudarray != null && _baudarray.Count() > 0)
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString13() + string.Join(EncodedStrings.CachedString14(), _baudarray));
                }
                var _rs232array = GetRsBaudRates();
                if (_rs232array != null && _rs232array.Count() > 0)
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString15() + string.Join(EncodedStrings.CachedString14(), _rs232array));
                }
                var _addressesarray = GetAddresses();
                if (_addressesarray != null && _addressesarray.Count() > 0)
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString16() + string.Join(EncodedStrings.CachedString14(), _addressesarray));
                }

                bool isEnabled = IsLanEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString17() + isEnabled.ToString());

                isEnabled = IsUsbEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString18() + isEnabled.ToString());

                isEnabled = IsEtherCatEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString19() + isEnabled.ToString());

                isEnabled = IsModbusEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString20() + isEnabled.ToString());

                isEnabled = IsIeeeEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString21() + isEnabled.ToString());

                isEnabled = IsRsEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString22() + isEnabled.ToString());

                isEnabled = IsGenesysEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString23() + isEnabled.ToString());

                isEnabled = IsGenesysPlusEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString24() + isEnabled.ToString());

                isEnabled = IsZPlusEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString25() + isEnabled.ToString());

                isEnabled = IsVxiEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString26() + isEnabled.ToString());

                isEnabled = IsMdnsEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString27() + isEnabled.ToString());

                isEnabled = IsScpiEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString28() + isEnabled.ToString());

                isEnabled = IsGenEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString29() + isEnabled.ToString());

                isEnabled = IsRegistersEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString30() + isEnabled.ToString());

                isEnabled = IsSdoPdoEnabled();
                AppLogger.LogInfo(EncodedStrings.CachedString31() + isEnabled.ToString());
            }
        }

        /// <summary>
        /// Invokes the delegate set through SetContinuousScanner on every call, so the answer
        /// reflects the current state. With no delegate set it throws NullReferenceException.
        /// </summary>
        protected bool IsCancellationRequested()
        {
            return GetContinuousScanner().Invoke();
        }

        /// <summary>
        /// Only LAN, RS and USB are mapped here. GPIB uses ApplyIeeeReadTimeout, and for any other
        /// interface ReadTimeout is left as it was.
        /// </summary>
        protected void SetInterface(EInterface method)
        {
            if (method == EInterface.LAN)
            {
                ReadTimeout = GetLanReadTimeout();
            }
            else if (method == EInterface.RS)
            {
                ReadTimeout = GetRsReadTimeout();
            }
            else if (method == EInterface.USB)
            {
                ReadTimeout = GetUsbReadTimeout();
            }
        }

        protected void ApplyIeeeReadTimeout()
        {
            ReadTimeout = GetIeeeReadTimeout();
        }

        /// <summary>
        /// Spins on DateTime.Now without sleeping or yielding, so the thread stays busy for the
        /// whole wait. The loop exits once more than the given milliseconds have elapsed; a
        /// negative value returns after one pass, and 0 waits until the clock moves.
        /// </summary>
        protected void WaitMilliseconds(int millisecondsTimeout)
        {
            var StartTime = DateTime.Now;
            TimeSpan Elapsed;
            do
            {
                Elapsed = DateTime.Now - StartTime;
            }
            while (Elapsed.TotalMilliseconds <= millisecondsTimeout);
        }

        /// <summary>
        /// Weights each enabled transport by the work its stage does. Every LAN, RS, USB, GPIB and
        /// Modbus resource is swept over all configured addresses, so those counts are multiplied
        /// by the address count, and RS additionally by the number of selected baud rates. Each
        /// EtherCAT slave counts once.
        /// </summary>
        private void SetPathParameter(int ethernetCount, int serialportCount, int usbCount, int etherCatCount, int modbusCount, int ieeeCount)
        {
            int factor_ethernet = Enumerable.Count(_autoDetectOptions.GetAddressArray());

            int factor_serialport = Enumerable.Count(_autoDetectOptions.GetRSBaudRateArray());

            int factor_usb = 1;

            int factor_ieee = 1;

            int factor_modbus = 1;

            //First, count the overall count
            TotalWeight = 0;                                                                          // We set the overall count to 0

            if (_autoDetectOptions.IsLANOptEnable())
            {
                LanWeight = ethernetCount * factor_ethernet;                                          // Set LAN count
                TotalWeight += LanWeight;                                                             // Update the overall count
            }
            if (_autoDetectOptions.IsRSOptEnable())
            {
                RsWeight = serialportCount * factor_serialport * factor_ethernet;                     // Set RS count
                TotalWeight += RsWeight;                                                              // Update the overall count
            }
            if (_autoDetectOptions.IsUSBOptEnable())
            {
                UsbWeight = usbCount * factor_usb * factor_ethernet;                                  // Set USB count
                TotalWeight += UsbWeight;                                                             // Update the overall count
            }
            if (_autoDetectOptions.IsIEEEOptEnable())
            {
                IeeeWeight = ieeeCount * factor_ieee * factor_ethernet;                               // Set IEEE count
                TotalWeight += IeeeWeight;                                                            // Update the overall count
            }

            if (_autoDetectOptions.IsEtherCATOptEnable())
            {
                EtherCatWeight = etherCatCount;                                                       // Set ETHERCAT count
                TotalWeight += EtherCatWeight;                                                        // Update the overall count
            }
            if (_autoDetectOptions.IsModbusOptEnable())
            {
                ModbusWeight = modbusCount * factor_modbus * factor_ethernet;                         // Set Modbus count
                TotalWeight += ModbusWeight;                                                          // Update the overall count
            }

            // Example: 3 addresses, 2 RS baud rates, 2 LAN resources, 1 RS port and 1 USB port,
            // with only LAN, RS and USB enabled. LanWeight is 2*3 = 6, RsWeight 1*2*3 = 6,
            // UsbWeight 1*1*3 = 3, TotalWeight 15, and ProgressStep 100/15 ≈ 6.67. With
            // TotalWeight 0 this double division gives positive infinity without throwing, and
            // backgroundWorker_DoWork then skips every stage.
            ProgressStep = 1.0 / TotalWeight * 100;
        }

        private BackgroundWorker getBackgroundWorker()
        {
            // Created and wired only once; attaching DoWork again would run the scan once per
            // attached handler.
            if (ScanWorker == null)
            {
                ScanWorker = new BackgroundWorker();
                ScanWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            }
            return ScanWorker;
        }

        /// <summary>
        /// Returns the cancellation delegate that IsCancellationRequested invokes.
        /// </summary>
        public ContinuousScaaning GetContinuousScanner()
        {
            return _abord;
        }

        internal void SetContinuousScanner(ContinuousScaaning value)
        {
            _abord = value;
        }

        /// <summary>
        /// The callbacks set through these methods are invoked directly from
        /// backgroundWorker_DoWork. They therefore run on the worker thread, and a null one throws
        /// when the scan reaches it.
        /// </summary>
        public Action<int> GetProgressReporter()
        {
            return _onProgress;
        }

        public void SetProgressReporter(Action<int> value)
        {
            _onProgress = value;
        }

        public Action<bool> GetScanStateNotifier()
        {
            return _onNofity;
        }

        public void SetScanStateNotifier(Action<bool> value)
        {
            _onNofity = value;
        }

        public Action<IEnumerable<IEnumerable<Tuple<IDeviceProp, string, int>>>> GetDevicesFoundNotifier()
        {
            return _onDeviceFound;
        }

        public void SetDevicesFoundNotifier(Action<IEnumerable<IEnumerable<Tuple<IDeviceProp, string, int>>>> value)
        {
            _onDeviceFound = value;
        }

        protected void ReportProgress(double percentComplete)
        {
            // The cast truncates toward zero, so 66.67 is reported as 66.
            GetProgressReporter().Invoke((int)percentComplete);
        }
        /// <summary>
        /// Runs the whole scan on the worker thread. It discovers resources for each enabled
        /// transport, computes the weights, runs the probe stages, then reports 100% and calls the
        /// devices-found callback.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            AppLogger.LogInfo(EncodedStrings.CachedString32());

            // Progress starts at 0, and the stage is set to Discovery before any transport is
            // queried.
            CurrentStage = ScanStage.Discovery;
            ProgressPercent = 0;
            ReportProgress(ProgressPercent);

            GetScanStateNotifier().Invoke(true);

            // Empty defaults let the Count calls below and the probe stages work for transports
            // that are disabled.
            IEnumerable<string> availableDevicesCOMPort = new List<string>();
            IEnumerable<string> availableDevicesRS232Port = new List<string>();
            IEnumerable<string> availableDevicesIEEE488 = new List<string>();
            IEnumerable<string> availableDevicesIP = new List<string>();
            IEnumerable<string> modbusAvailableResources = new List<string>();
            Dictionary<string, IEnumerable<string>> dictionaryOfEtherCATAvailableResources = new Dictionary<string, IEnumerable<string>>();

            if (IsLanEnabled())
            {
                availableDevicesIP = GetAllDeviceIds();
                if (availableDevicesIP != null && availableDevicesIP.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString33(), availableDevicesIP.Count()));
                    foreach (var item in availableDevicesIP)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString8() + item);
                    }
                }
            }
            if (IsUsbEnabled())// if we want to detect USB devices
            {
                // USB COM ports are listed before RS ones because the RS list is computed from
                // them; the ?? turns a null result into an empty array.
                availableDevicesCOMPort = COMPorts.GetUSBCOMPors() ?? new string[0];
                if (availableDevicesCOMPort != null && availableDevicesCOMPort.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString34(), availableDevicesCOMPort.Count()) + string.Join(EncodedStrings.CachedString14(), availableDevicesCOMPort));
                }

                RaiseUsbDevicesFound(availableDevicesCOMPort);
            }

            if (IsRsEnabled())// if we want to detect RS232 devices
            {
                // RS ports are all COM ports minus the USB ones. If USB detection is disabled, the
                // USB list is empty and every COM port is treated as RS.
                availableDevicesRS232Port = COMPorts.GetAllCOMPors().Except(availableDevicesCOMPort).ToList();
                if (availableDevicesRS232Port != null && availableDevicesRS232Port.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString35(), availableDevicesRS232Port.Count()) + string.Join(EncodedStrings.CachedString14(), availableDevicesRS232Port));
                }
                RaiseRsDevicesFound(availableDevicesRS232Port);
            }

            // GPIB resources are listed only when the option is set and AssemblyManager reports
            // VISA as available. Otherwise the list stays empty and IeeeWeight becomes 0.
            if (IsIeeeEnabled() && AssemblyManager.VisaAvialable) // if we want to detect IEEE488 devices
            {
                availableDevicesIEEE488 = VISADiscovery.GetAvailableGPIBDevices();
                if (availableDevicesIEEE488 != null && availableDevicesIEEE488.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString36(), availableDevicesIEEE488.Count()) + string.Join(EncodedStrings.CachedString14(), availableDevicesIEEE488));
                }

                RaiseIeeeDevicesFound(availableDevicesIEEE488);
            }

            int EtherCAT_DevicesCount = 0;

            if (IsEtherCatEnabled()) // if we want to detect EtherCAT
            {
                // Each adapter gets its own EtherCATDiscovery. Adapters without slaves are left
                // out of the dictionary, and the weight uses the total slave count across
                // adapters. Two adapters with the same name would make Add throw
                // ArgumentException.
                var names = EtherCATDiscovery.GetNetworkInterfacesNames();

                foreach (var interfaceName in names)
                {
                    var disc = new EtherCATDiscovery();

                    var EtherCATArray = disc.GetEtherCATDevices(interfaceName);

                    if (EtherCATArray != null && EtherCATArray.Count() > 0)
                    {
                        EtherCAT_DevicesCount += EtherCATArray.Count();
                        dictionaryOfEtherCATAvailableResources.Add(interfaceName, EtherCATArray);
                    }
                }
                if (dictionaryOfEtherCATAvailableResources != null && dictionaryOfEtherCATAvailableResources.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString37(), dictionaryOfEtherCATAvailableResources.Count()));
                    foreach (var item in dictionaryOfEtherCATAvailableResources)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString38() + item.Key + EncodedStrings.CachedString39() + string.Join(EncodedStrings.CachedString14(), item.Value));
                    }
                }

                RaiseEtherCatDevicesFound(dictionaryOfEtherCATAvailableResources);
            }

            if (IsModbusEnabled())
            {
                // Modbus candidates come from NetworkDeviceFinder, and the list is announced
                // whether or not it is empty.
                modbusAvailableResources = NetworkDeviceFinder.FindDeviceAddresses();
                if (modbusAvailableResources != null && modbusAvailableResources.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString40(), modbusAvailableResources.Count()));
                    foreach (var item in modbusAvailableResources)
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString41() + item);
                    }
                }

                RaiseModbusDevicesFound(modbusAvailableResources);
            }

            // Counts are taken after discovery; a discovery call that returned null would make
            // Enumerable.Count throw ArgumentNullException here.
            int ETHERNET_DevicesCount = Enumerable.Count(availableDevicesIP);
            int RS_DevicesCount = Enumerable.Count(availableDevicesRS232Port);
            int USB_DevicesCount = Enumerable.Count(availableDevicesCOMPort);
            int Modbus_DevicesCount = Enumerable.Count(modbusAvailableResources);
            int GPIB_DevicesCount = Enumerable.Count(availableDevicesIEEE488);

            if (ETHERNET_DevicesCount == 0 && RS_DevicesCount == 0 && USB_DevicesCount == 0 && Modbus_DevicesCount == 0 && GPIB_DevicesCount == 0 && EtherCAT_DevicesCount == 0)
            {
                AppLogger.LogInfo(EncodedStrings.CachedString42());
            }
            SetPathParameter(ETHERNET_DevicesCount, RS_DevicesCount, USB_DevicesCount, EtherCAT_DevicesCount, Modbus_DevicesCount, GPIB_DevicesCount);

            // Stages run only when there is weight to spread, and SetPathEnd clears address,
            // language and interface between them. The stage order matches the cumulative sums
            // each Probe method uses in its final progress report.
            if (TotalWeight > 0) // Total device >0:
            {
                SetPathEnd();
                // First connect to the LAN devices if desired:
                ProbeLanDevices(availableDevicesIP);
                SetPathEnd();
                // Then the USB ports:
                ProbeUsbDevices(availableDevicesCOMPort);
                SetPathEnd();
                // Then the RS232 ports:
                ProbeRsDevices(availableDevicesRS232Port);
                SetPathEnd();
                // Then the GPIB resources:
                ProbeIeeeDevices(availableDevicesIEEE488);
                SetPathEnd();
                // Then the Modbus devices:
                ProbeModbusDevices(modbusAvailableResources);
                SetPathEnd();
                // Last the EtherCAT adapters:
                ProbeEtherCatDevices(dictionaryOfEtherCATAvailableResources);
                SetPathEnd();
            }

            // Progress is set to 100 even when the scan was cancelled or nothing was found.
            // DeviceGroups is then delivered as a whole, after the last stage.
            ReportProgress(100);
            SetPathEnd();
            AppLogger.LogInfo(EncodedStrings.CachedString43());
            GetDevicesFoundNotifier().Invoke(GetDeviceGroups());

        }

        private void SetPathEnd()
        {
            // Null values mean "no current item" to subscribers: RaiseLanguageChanged clears the
            // language and RaiseInterfaceChanged the interface.
            RaiseAddressChanged(null);
            RaiseLanguageChanged((ELanguage?)null);
            RaiseInterfaceChanged((EInterface?)null);
        }

        /// <summary>
        /// Writes an address-select command (a fixed prefix, the address and a terminator), then a
        /// fixed query, and passes when the reply parses to the same integer as address. Example:
        /// with address "6" and reply "6\r\n", int.TryParse accepts the trailing CR LF and gives 6,
        /// which equals int.Parse("6"), so the method returns true. A non-numeric address makes
        /// int.Parse throw FormatException, but only after a reply that parses.
        /// </summary>
        protected bool TryCheckDevice(string address)
        {
            string strCmd = EncodedStrings.CachedString3() + address + EncodedStrings.CachedString4();

            WriteAscii(strCmd);
            if (CurrentStage == ScanStage.Ieee)
                System.Threading.Thread.Sleep(ShortDelayMs);

            strCmd = EncodedStrings.CachedString44();
            WriteAscii(strCmd);
            if (CurrentStage == ScanStage.Ieee)
                System.Threading.Thread.Sleep(ShortDelayMs);

            byte[] readdata = ReadResponse(ReadTimeout);

            int dataRev;
            if (readdata != null && int.TryParse(Encoding.ASCII.GetString(readdata), out dataRev) && (dataRev == int.Parse(address)))
            {
                AppLogger.LogInfo(EncodedStrings.CachedString45() + address + EncodedStrings.CachedString46());
                return true;
            }

            AppLogger.LogInfo(EncodedStrings.CachedString45() + address + EncodedStrings.CachedString47());
            return false;
        }

        /// <summary>
        /// Sends a second fixed prefix with the address and a terminator, and passes only when the
        /// reply equals one fixed string exactly. The reply is not trimmed, so its line ending is
        /// part of the comparison.
        /// </summary>
        protected bool TryCheckIdn(string address)
        {
            string strCmd = EncodedStrings.CachedString48() + address + EncodedStrings.CachedString4();

            WriteAscii(strCmd);

            byte[] readdata = ReadResponse(ReadTimeout);

            if (readdata != null && (Encoding.ASCII.GetString(readdata) == EncodedStrings.CachedString49()))
            {
                AppLogger.LogInfo(EncodedStrings.CachedString45() + address + EncodedStrings.CachedString46());
                return true;
            }

            AppLogger.LogInfo(EncodedStrings.CachedString45() + address + EncodedStrings.CachedString47());
            return false;
        }

        /// <summary>
        /// Writes a Modbus write message carrying the address, then hands an encoded Modbus read
        /// message to ReadBytes as its buffer instead of writing it. Passes when ModbusHelper turns
        /// the returned text into a non-empty register string.
        /// </summary>
        protected bool TryCheckModbusRegister(string address)
        {
            var query = VirtualControlPanel.Communications.Modbus.ModbusHelper.CreateWriteMessageStructure(EncodedStrings.CachedString50(), address) + EncodedStrings.CachedString4();
            WriteAscii(query);
            query = VirtualControlPanel.Communications.Modbus.ModbusHelper.CreateReadMessageStructure(EncodedStrings.CachedString51(), EncodedStrings.CachedString52()) + EncodedStrings.CachedString4();
            byte[] readBytes = Encoding.ASCII.GetBytes(query);
            byte[] readdata = ReadBytes(readBytes);

            if (readdata != null)
            {
                if (!string.IsNullOrEmpty(VirtualControlPanel.Communications.Modbus.ModbusHelper.ConvertRegisterToString(Encoding.ASCII.GetString(readdata))))
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Sends the same fixed query that TryCheckDevice sends second and returns the reply as a
        /// normalized integer string; for example, " 07\r\n" becomes "7". Returns null when nothing
        /// arrives within ReadTimeout or the reply is not an integer.
        /// </summary>
        protected string ReadIdentity()
        {
            string strCmd = EncodedStrings.CachedString44();

            WriteAscii(strCmd);

            byte[] readdata = ReadResponse(ReadTimeout);
            int dataRev;
            if (readdata != null && int.TryParse(Encoding.ASCII.GetString(readdata).Trim(), out dataRev))
            {
                return dataRev.ToString();
            }

            return null;
        }

        /// <summary>
        /// Waits SettleDelay, then flushes the access so that bytes left from earlier exchanges are
        /// discarded before the register read.
        /// </summary>
        protected string ReadRegisterString(string currentMachineID)
        {
            WaitMilliseconds(SettleDelay);
            ActiveAccess.IOAccess.FlushData();
            string query = null;
            // In any stage other than EtherCat or Modbus no query is built, and the method returns
            // null without I/O.
            if (CurrentStage == ScanStage.EtherCat)
                query = VirtualControlPanel.Communications.EtherCAT.EtherCATHelper.CreateReadMessageStructure(currentMachineID, EncodedStrings.CachedString53()) + EncodedStrings.CachedString4();
            else if (CurrentStage == ScanStage.Modbus)
                query = VirtualControlPanel.Communications.Modbus.ModbusHelper.CreateReadMessageStructure(currentMachineID, EncodedStrings.CachedString53()) + EncodedStrings.CachedString4();

            if (query != null)
            {
                byte[] readBytes = Encoding.ASCII.GetBytes(query);
                byte[] readdata = ReadBytes(readBytes);

                if (readdata != null)
                {
                    // EtherCAT and Modbus replies are both decoded by
                    // ModbusHelper.ConvertRegisterToString. The result is returned only if its
                    // lower-cased text contains one fixed marker string; otherwise the method
                    // returns null.
                    string output = VirtualControlPanel.Communications.Modbus.ModbusHelper.ConvertRegisterToString(Encoding.ASCII.GetString(readdata));

                    if (!string.IsNullOrEmpty(output) && output.ToLower().Contains(EncodedStrings.CachedString0()))
                        return output;
                }
            }

            return null;
        }

        /// <summary>
        /// Modbus counterpart of ReadIdentity: the read message goes to ReadBytes, and the reply is
        /// normalized through int.TryParse and ToString in the same way.
        /// </summary>
        protected string ReadModbusValue()
        {
            string query = VirtualControlPanel.Communications.Modbus.ModbusHelper.CreateReadMessageStructure(EncodedStrings.CachedString50()) + EncodedStrings.CachedString4();
            byte[] readBytes = Encoding.ASCII.GetBytes(query);
            byte[] readdata = ReadBytes(readBytes);
            int dataRev;
            if (readdata != null && int.TryParse(Encoding.ASCII.GetString(readdata).Trim(), out dataRev))
            {
                return dataRev.ToString();
            }

            return null;
        }

        /// <summary>
        /// Writes the same address-select form as TryCheckDevice's first write and reads no reply.
        /// ProbeLanAddresses passes it the value that ReadIdentity returned before the address
        /// sweep.
        /// </summary>
        protected void SendCommand(string count)
        {
            string strCmd = EncodedStrings.CachedString3() + count + EncodedStrings.CachedString4();
            WriteAscii(strCmd);
        }

        /// <summary>
        /// Modbus counterpart of SendCommand; ProbeModbusAddresses passes it the value that
        /// ReadModbusValue returned before the sweep.
        /// </summary>
        protected void SendModbusWrite(string count)
        {
            string query = VirtualControlPanel.Communications.Modbus.ModbusHelper.CreateWriteMessageStructure(EncodedStrings.CachedString50(), count) + EncodedStrings.CachedString4();
            WriteAscii(query);
        }

        /// <summary>
        /// SCPI and GEN each write one fixed command; any other language writes nothing.
        /// </summary>
        protected void SetLanguage(ELanguage language)
        {
            if (language == ELanguage.SCPI)
            {
                string strCmd = EncodedStrings.CachedString1();
                WriteAscii(strCmd);
            }
            else if (language == ELanguage.GEN)
            {
                string strCmd = EncodedStrings.CachedString54();
                WriteAscii(strCmd);
            }
        }

        /// <summary>
        /// In this class only QueryLanguageResponse uses it, right after flushing the input.
        /// </summary>
        protected void SendLanguageQuery()
        {
            string strCmd = EncodedStrings.CachedString55();
            WriteAscii(strCmd);
        }

        /// <summary>
        /// The stage is set even when LAN is disabled. The final report is LanWeight / TotalWeight;
        /// with the weights from the SetPathParameter example it is 6 / 15 * 100 = 40.
        /// </summary>
        protected void ProbeLanDevices(IEnumerable<string> availableDevicesIP)
        {
            CurrentStage = ScanStage.Lan;
            if (!IsLanEnabled())
                return;

            if (availableDevicesIP != null && availableDevicesIP.Count() > 0)
            {
                RaiseInterfaceChanged(EInterface.LAN);
                ProbeLanAddresses(availableDevicesIP);
            }
            ReportProgress((double)LanWeight / TotalWeight * 100);
        }

        /// <summary>
        /// RS runs after USB, so its report adds LanWeight, UsbWeight and RsWeight: (6 + 3 + 6) /
        /// 15 * 100 = 100 in the example. A null port list would make Count throw, but
        /// backgroundWorker_DoWork always passes a list.
        /// </summary>
        protected void ProbeRsDevices(IEnumerable<string> availableDevicesRS232Port)
        {
            CurrentStage = ScanStage.Rs;
            if (IsRsEnabled() && availableDevicesRS232Port.Count() > 0)
            {
                RaiseInterfaceChanged(EInterface.RS);
                ProbeEachEntry(availableDevicesRS232Port, EInterface.RS);
            }
            ReportProgress((double)(LanWeight + UsbWeight + RsWeight) / TotalWeight * 100);
        }

        /// <summary>
        /// The USB report adds UsbWeight to LanWeight: (6 + 3) / 15 * 100 = 60 in the
        /// SetPathParameter example.
        /// </summary>
        protected void ProbeUsbDevices(IEnumerable<string> availableDevicesCOMPort)
        {
            CurrentStage = ScanStage.Usb;
            if (IsUsbEnabled() && availableDevicesCOMPort.Count() > 0)
            {
                RaiseInterfaceChanged(EInterface.USB);
                ProbeEachEntry(availableDevicesCOMPort, EInterface.USB);
            }
            ReportProgress((double)(LanWeight + UsbWeight) / TotalWeight * 100);
        }

        protected void ProbeIeeeDevices(IEnumerable<string> availableResources)
        {
            // The IEEE stage changes how ReadResponse decides a reply is complete
            // and adds pauses between writes in TryCheckDevice.
            CurrentStage = ScanStage.Ieee;
            if (IsIeeeEnabled() && availableResources.Count() > 0)
            {
                RaiseInterfaceChanged(EInterface.GPIB);
                // GPIB resources go through ProbeEachEntryAlt, and the final report adds
                // IeeeWeight to the three earlier weights.
                ProbeEachEntryAlt(availableResources, EInterface.GPIB);
            }
            ReportProgress((double)(LanWeight + RsWeight + UsbWeight + IeeeWeight) / TotalWeight * 100);
        }

        protected void ProbeModbusDevices(IEnumerable<string> modbusAvailableResources)
        {
            CurrentStage = ScanStage.Modbus;
            if (IsModbusEnabled() && modbusAvailableResources.Count() > 0)
            {
                RaiseInterfaceChanged(EInterface.Modbus);
                // Modbus addresses are opened and probed by ProbeModbusAddresses rather than
                // ProbeEachEntry.
                ProbeModbusAddresses(modbusAvailableResources);
            }
            ReportProgress((double)(LanWeight + RsWeight + UsbWeight + IeeeWeight) / TotalWeight * 100);
        }

        protected void ProbeEtherCatDevices(Dictionary<string, IEnumerable<string>> dictionaryOfEtherCATAvailableResources)
        {
            // The EtherCAT stage tells ReadRegisterString to build an EtherCAT read. The Modbus
            // stage selects a Modbus read.
            CurrentStage = ScanStage.EtherCat;
            if (IsEtherCatEnabled() && dictionaryOfEtherCATAvailableResources.Count() > 0)
            {
                RaiseInterfaceChanged(EInterface.EtherCAT);
                // Adapters and their slaves are walked by ProbeEtherCatTree; the address list from
                // the options is not used in this stage.
                ProbeEtherCatTree(dictionaryOfEtherCATAvailableResources);
            }
            ReportProgress((double)(LanWeight + RsWeight + UsbWeight + IeeeWeight) / TotalWeight * 100);
        }

        /// <summary>
        /// For each IP, in order: check for cancellation, open a LAN access, read the current
        /// identity value, sweep the configured addresses through ProbeAddress, write the saved
        /// value back with SendCommand, and close. An exception for one IP is logged, and the loop
        /// moves on to the next IP.
        /// </summary>
        protected void ProbeLanAddresses(IEnumerable<string> AvailableDevicesIP)
        {
            if (AvailableDevicesIP == null)
                return;

            foreach (var availableDeviceIP in AvailableDevicesIP)
            {
                if (IsCancellationRequested())
                    return;

                try
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString56() + availableDeviceIP);

                    // verify if this ip is accessible, if not then skip the search action to reduce the delay
                    if (TryOpenLan(availableDeviceIP))
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString57() + availableDeviceIP);

                        if (IsAccessOpen())
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString58());

                            AppLogger.LogInfo(EncodedStrings.CachedString59());

                            // The value read here is the one SendCommand writes back after
                            // ProbeAddress.
                            string deviceId = ReadIdentity();

                            AppLogger.LogInfo(EncodedStrings.CachedString60() + deviceId);

                            ProbeAddress(availableDeviceIP, EInterface.LAN);

                            AppLogger.LogInfo(EncodedStrings.CachedString60() + deviceId);

                            // A null or empty value means ReadIdentity got no integer reply, so
                            // nothing is written back.
                            if (!string.IsNullOrEmpty(deviceId))
                            {
                                AppLogger.LogInfo(EncodedStrings.CachedString61() + deviceId + EncodedStrings.CachedString62());
                                SendCommand(deviceId);
                            }

                            AppLogger.LogInfo(EncodedStrings.CachedString63() + availableDeviceIP + EncodedStrings.CachedString64());
                        }

                        AppLogger.LogInfo(EncodedStrings.CachedString65() + availableDeviceIP);
                        CloseAccess();
                    }
                    else
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString66() + availableDeviceIP);
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    AppLogger.LogException(ex, EncodedStrings.CachedString67());
                    AppLogger.LogInfo(EncodedStrings.CachedString65() + availableDeviceIP);
                    CloseAccess();
                    continue;
                }

                finally
                {
                    // finally also runs after the continue statements, so CloseAccess is called at
                    // the end of every iteration, including ones where the open failed or an
                    // exception was caught.
                    AppLogger.LogInfo(EncodedStrings.CachedString65() + availableDeviceIP + EncodedStrings.CachedString68());
                    CloseAccess();
                }
            }
        }

        /// <summary>
        /// For each adapter: open one EtherCAT access without a slave address, point it at each
        /// listed slave with SetEtherCatAddress, try to identify the slave, and collect hits into
        /// one group for that adapter. The group is stored and announced only if it holds at least
        /// one device, and progress moves by ProgressStep per adapter.
        /// </summary>
        protected void ProbeEtherCatTree(Dictionary<string, IEnumerable<string>> dictionaryOfEtherCATAvailableResources)
        {
            AppLogger.LogInfo(EncodedStrings.CachedString69());

            if (dictionaryOfEtherCATAvailableResources == null)
                return;

            foreach (var device in dictionaryOfEtherCATAvailableResources)
            {
                if (IsCancellationRequested())
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString70());
                    return;
                }

                var NICName = device.Key;

                AppLogger.LogInfo(EncodedStrings.CachedString71() + NICName);

                IEnumerable<string> availableDevices = device.Value;
                var devicesChain = new List<Tuple<IDeviceProp, string, int>>();

                try
                {
                    // isOpened is checked for each slave, so after a failed open the loop still
                    // sets addresses and logs but never reads.
                    bool isOpened = TryOpenEtherCat(NICName, null);

                    foreach (var availableDevice in availableDevices)
                    {
                        // uint.Parse throws FormatException or OverflowException for a slave entry
                        // that is not an unsigned number. The catch below then ends this adapter's
                        // remaining slaves, and devices found before that entry are still stored.
                        SetEtherCatAddress(uint.Parse(availableDevice));
                        Tuple<IDeviceProp, string, int> detectedDevice = null;

                        AppLogger.LogInfo(EncodedStrings.CachedString72() + availableDevice);

                        if (isOpened)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString73() + availableDevice);

                            if (IsAccessOpen())
                            {
                                AppLogger.LogInfo(EncodedStrings.CachedString58());
                                detectedDevice = DetectEtherCatDevice(NICName, availableDevice);
                            }
                        }

                        if (detectedDevice != null)
                        {
                            devicesChain.Add(detectedDevice);
                        }
                    }
                }
                catch
                {
                    // Any exception ends this adapter's slave loop; CloseAccess runs here and
                    // again in finally, which runs on every path.
                    AppLogger.LogInfo(EncodedStrings.CachedString74());
                    CloseAccess();
                }

                finally
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString74());
                    CloseAccess();
                }

                if (devicesChain.Count() > 0)
                {
                    GetDeviceGroups().Add(devicesChain);
                    RaiseDeviceFound(devicesChain);
                }

                ProgressPercent += ProgressStep;
                ReportProgress(ProgressPercent);
            }
        }

        /// <summary>
        /// Reads the revision register with a fixed register id through ReadRegisterString, which
        /// builds an EtherCAT read because CurrentStage is EtherCat, and turns a hit into a tuple
        /// with language SDOPDO. The adapter name goes into CreateDeviceTuple's model argument,
        /// which becomes the EtherCATDevice's third argument, the slot TryOpenEtherCat also fills
        /// with the adapter name. Returns null when EtherCAT is disabled, no revision is read, the
        /// address is not an integer, or CreateDeviceTuple rejects the series.
        /// </summary>
        private Tuple<IDeviceProp, string, int> DetectEtherCatDevice(string interfaceName, string address)
        {
            Tuple<IDeviceProp, string, int> result = null;
            ELanguage? language = ELanguage.SDOPDO;
            EInterface comInterface = EInterface.EtherCAT;
            string interfaceTypeName = Enum.GetName(typeof(EInterface), comInterface);

            if (IsEtherCatEnabled())
            {
                AppLogger.LogInfo(EncodedStrings.CachedString75() + address);

                string revision = ReadRegisterString(EncodedStrings.CachedString76());
                if (revision != null)
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString77() + revision.Trim());

                    int deviceAddress;
                    if (int.TryParse(address, out deviceAddress))
                    {
                        result = CreateDeviceTuple(deviceAddress, revision, interfaceName, interfaceTypeName, comInterface, language.Value, 0);
                        if (result != null)
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString78() + address + EncodedStrings.CachedString79() + interfaceName + EncodedStrings.CachedString80());
                        }
                    }
                }
                else
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString81() + address);
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same per-resource sequence as ProbeLanAddresses, with a Modbus access,
        /// ReadModbusValue before the sweep and SendModbusWrite after it. The same finally closes
        /// the access at the end of every iteration.
        /// </summary>
        protected void ProbeModbusAddresses(IEnumerable<string> modbusAvailableResources)
        {
            if (modbusAvailableResources == null)
                return;

            foreach (var availableResource in modbusAvailableResources)
            {
                if (IsCancellationRequested())
                    return;

                try
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString56() + availableResource);

                    if (TryOpenModbus(availableResource))
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString57() + availableResource);

                        if (IsAccessOpen())
                        {
                            AppLogger.LogInfo(EncodedStrings.CachedString58());

                            AppLogger.LogInfo(EncodedStrings.CachedString59());

                            string deviceId = ReadModbusValue();

                            AppLogger.LogInfo(EncodedStrings.CachedString60() + deviceId);

                            ProbeAddress(availableResource, EInterface.Modbus);

                            AppLogger.LogInfo(EncodedStrings.CachedString60() + deviceId);

                            // Nothing is written back when ReadModbusValue got no integer reply.
                            if (!string.IsNullOrEmpty(deviceId))
                            {
                                SendModbusWrite(deviceId);
                            }

                            AppLogger.LogInfo(EncodedStrings.CachedString63() + availableResource + EncodedStrings.CachedString64());
                        }

                        AppLogger.LogInfo(EncodedStrings.CachedString65() + availableResource);
                        CloseAccess();
                    }
                    else
                    {
                        AppLogger.LogInfo(EncodedStrings.CachedString66() + availableResource);
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    AppLogger.LogException(ex, EncodedStrings.CachedString67());
                    AppLogger.LogInfo(EncodedStrings.CachedString65() + availableResource);
                    CloseAccess();
                    continue;
                }

                finally
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString65() + availableResource + EncodedStrings.CachedString68());
                    CloseAccess();
                }
            }
        }

        /// <summary>
        /// Sweeps each USB or RS port with ProbeAddress. Unlike the LAN and Modbus loops, it opens
        /// no access itself and catches no exceptions, so an exception from the derived Discover
        /// method propagates out of backgroundWorker_DoWork.
        /// </summary>
        protected void ProbeEachEntry(IEnumerable<string> availableResources, EInterface method)
        {
            foreach (var availableResource in availableResources)
            {
                if (IsCancellationRequested())
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString70());
                    return;
                }

                ProbeAddress(availableResource, method);
            }
        }

        /// <summary>
        /// Same loop as ProbeEachEntry; ProbeIeeeDevices routes GPIB resources through it.
        /// </summary>
        protected void ProbeEachEntryAlt(IEnumerable<string> availableResources, EInterface method)
        {
            foreach (var availableResource in availableResources)
            {
                if (IsCancellationRequested())
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString70());
                    return;
                }

                ProbeAddress(availableResource, method);
            }
        }

        /// <summary>
        /// Reads the configured addresses afresh and lets DiscoverDevices sweep them on the
        /// resource. If anything was found, it raises DeviceFound, then logs each device and stores
        /// the group. The result is enumerated by two Count calls and the loop and is kept in
        /// DeviceGroups, so a lazily evaluated sequence would run its sweep again on each pass.
        /// </summary>
        protected void ProbeAddress(string resource, EInterface method)
        {
            IEnumerable<int> addresses = GetAddresses();
            if (addresses != null)
            {
                AppLogger.LogInfo(EncodedStrings.CachedString82() + string.Join(EncodedStrings.CachedString14(), addresses));

                IEnumerable<Tuple<IDeviceProp, string, int>> devicesChain = DiscoverDevices(addresses, resource, method);
                if (devicesChain.Count() > 0)
                {
                    AppLogger.LogInfo(string.Format(EncodedStrings.CachedString83(), devicesChain.Count(), resource));
                    RaiseDeviceFound(devicesChain);
                    foreach (var device in devicesChain)
                    {
                        AppLogger.LogInfo(string.Format(EncodedStrings.CachedString84(), resource, device.Item2, device.Item3));
                    }
                    GetDeviceGroups().Add(devicesChain);
                }
            }
        }

        /// <summary>
        /// For each handled interface it first raises ResourceChanged with the resource name, then
        /// calls that interface's derived Discover method. EtherCAT and any other interface are
        /// only logged and give null.
        /// </summary>
        protected IEnumerable<Tuple<IDeviceProp, string, int>> DiscoverDevices(IEnumerable<int> addresses, string resource, EInterface method)
        {
            if (method == EInterface.LAN)
            {
                RaiseResourceChanged(resource);
                AppLogger.LogInfo(EncodedStrings.CachedString85());
                return DiscoverLanDevices(addresses, resource);
            }
            if (method == EInterface.RS)
            {
                RaiseResourceChanged(resource);
                AppLogger.LogInfo(EncodedStrings.CachedString86());
                return DiscoverRsDevices(addresses, resource);
            }
            if (method == EInterface.USB)
            {
                RaiseResourceChanged(resource);
                AppLogger.LogInfo(EncodedStrings.CachedString87());
                return DiscoverUsbDevices(addresses, resource);
            }
            if (method == EInterface.GPIB)
            {
                RaiseResourceChanged(resource);
                AppLogger.LogInfo(EncodedStrings.CachedString88());
                return DiscoverIeeeDevices(addresses, resource);
            }
            if (method == EInterface.Modbus)
            {
                RaiseResourceChanged(resource);
                AppLogger.LogInfo(EncodedStrings.CachedString89());
                return DiscoverModbusDevices(addresses, resource);
            }

            AppLogger.LogInfo(EncodedStrings.CachedString90() + Enum.GetName(typeof(EInterface), method));
            return null;
        }

        /// <summary>
        /// Built once and reused; the list fixes which rates ParseBaudRate can return.
        /// </summary>
        private IEnumerable<EBaudRate> GetSupportedBaudRates()
        {
            if (_baudRates == null)
            {
                _baudRates = new List<EBaudRate>()
                {
                    EBaudRate.Bd1200,
                    EBaudRate.Bd2400,
                    EBaudRate.Bd4800,
                    EBaudRate.Bd9600,
                    EBaudRate.Bd19200,
                    EBaudRate.Bd38400,
                    EBaudRate.Bd57600,
                    EBaudRate.Bd115200
                };
            }

            return _baudRates;
        }

        /// <summary>
        /// Matches when a member's integer value, printed in decimal, equals the text exactly. So
        /// "9600" matches a member whose value is 9600, while " 9600" or "09600" match nothing, and
        /// unmatched text gives null.
        /// </summary>
        private EBaudRate? ParseBaudRate(string speed)
        {
            foreach (var baudRate in GetSupportedBaudRates())
            {
                int value = (int)baudRate;
                if (value.ToString() == speed)
                {
                    return baudRate;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the product series from the revision text and drops devices whose series is
        /// unknown or whose product option is off. It then builds a device description for the
        /// transport, using the resolved series and model as the resource name. The tuple holds
        /// that description, the trimmed revision and the address; an interface without a branch
        /// leaves communication null and gives null.
        /// </summary>
        protected Tuple<IDeviceProp, string, int> CreateDeviceTuple(int address, string revision, string model, string interfaceName, EInterface comInterface, ELanguage language, int serialPortRs232Speed = 0)
        {
            AppLogger.LogInfo(string.Format(EncodedStrings.CachedString91(), address, revision.Trim()));

            ISeries series = ProductResolver.ResolveSeriesProduct(revision);
            IDeviceProp communication = null;
            if (series != null)
            {
                if (!IsProductEnabled(series))
                {
                    return null;
                }

                ESeries eseries = series.GetSeries();
                revision = revision.Trim();
                if (comInterface == EInterface.LAN)
                {
                    communication = new LANDevice(
                       eseries,
                       model);
                }
                else if (comInterface == EInterface.RS)
                {
                    // ParseBaudRate knows only the eight listed rates; for a speed whose text
                    // matches none of them it returns null, and .Value then throws
                    // InvalidOperationException.
                    EBaudRate speed = ParseBaudRate(serialPortRs232Speed.ToString()).Value;
                    communication = new RSDevice(
                       eseries,
                       model,
                       speed,
                       language);
                }
                else if (comInterface == EInterface.USB)
                {
                    communication = new USBDevice(
                       eseries,
                       model,
                       language);
                }
                else if (comInterface == EInterface.GPIB)
                {
                    communication = new IEEEDevice(
                       eseries,
                       model);

                }
                else if (comInterface == EInterface.Modbus)
                {
                    communication = new ModbusDevice(
                          eseries,
                          model);
                }
                else if (comInterface == EInterface.EtherCAT)
                {
                    communication = new EtherCATDevice(
                          eseries,
                          address.ToString(),
                          model);
                }

            }

            if (communication != null)
            {
                var temp = new Tuple<IDeviceProp, string, int>(communication, revision, address);

                AppLogger.LogInfo(string.Format(EncodedStrings.CachedString92(), address, revision.Trim()));
                return temp;
            }

            AppLogger.LogInfo(string.Format(EncodedStrings.CachedString93(), address, revision.Trim()));
            return null;
        }

        /// <summary>
        /// For GEN, the language-query reply is trimmed, and the method returns true at once when
        /// ProductResolver marks it as a custom GEN device; a missing reply is logged. In every
        /// other case the result is the negation of ProductResolver.IsIDNValid(revision), so it is
        /// true exactly when that helper returns false.
        /// </summary>
        protected bool IsValidIdn(string revision, ELanguage language)
        {
            if (language == ELanguage.GEN)
            {
                string genId = QueryLanguageResponse();
                if (genId != null)
                {
                    genId = genId.Trim();
                    if (ProductResolver.IsGENLanguageCustomDevice(genId))
                        return true;
                }
                else
                {
                    AppLogger.LogInfo(EncodedStrings.CachedString94() + revision);
                }
            }

            return !ProductResolver.IsIDNValid(revision);
        }

        /// <summary>
        /// Waits SettleDelay, flushes pending input, sends the language query and waits up to
        /// QueryTimeout for a reply. The text is returned untrimmed, and null means no reply
        /// arrived.
        /// </summary>
        private string QueryLanguageResponse()
        {
            WaitMilliseconds(SettleDelay);
            ActiveAccess.IOAccess.FlushData();
            SendLanguageQuery();
            byte[] readdata = ReadResponse(QueryTimeout);


            if (readdata == null)
                return null;


            return Encoding.ASCII.GetString(readdata);
        }
        #endregion Device Dected Methods

        #region Aux Methods

        /// <summary>
        /// Start the detection in the background
        /// </summary>
        public void StartScan()
        {
            // Returns at once; the scan runs in backgroundWorker_DoWork on a thread-pool thread,
            // so every callback and event raised during it runs on that thread. Calling StartScan
            // again while a scan is running makes RunWorkerAsync throw InvalidOperationException.
            getBackgroundWorker().RunWorkerAsync();
        }

        /// <summary>
        /// Combines the handler into the current list and stores the result only if the field still
        /// holds the list it started from. CompareExchange returns the value it found, and the loop
        /// retries with that value until nothing changed in between. Every event below uses the
        /// same pattern.
        /// </summary>
        private void AddInterfaceChangedHandler(InterfaceChangedEventHandler value)
        {
            InterfaceChangedEventHandler oldHandler = _interfaceChangedEvent;
            InterfaceChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                InterfaceChangedEventHandler newHandler = (InterfaceChangedEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<InterfaceChangedEventHandler>(ref _interfaceChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        /// <summary>
        /// Same retry loop with Delegate.Remove. Removing a handler that is not subscribed leaves
        /// the list unchanged, and removing the last one sets the field to null.
        /// </summary>
        private void RemoveInterfaceChangedHandler(InterfaceChangedEventHandler value)
        {
            InterfaceChangedEventHandler oldHandler = _interfaceChangedEvent;
            InterfaceChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                InterfaceChangedEventHandler newHandler = (InterfaceChangedEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<InterfaceChangedEventHandler>(ref _interfaceChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        /// <summary>
        /// The lock serializes subscriptions to this event on top of the compare-exchange loop;
        /// each event has its own lock object.
        /// </summary>
        public void SubscribeInterfaceChanged(InterfaceChangedEventHandler value)
        {
            lock (_aD_OnInterfaceChanged_locker)
                AddInterfaceChangedHandler(value);
        }

        public void UnsubscribeInterfaceChanged(InterfaceChangedEventHandler value)
        {
            lock (_aD_OnInterfaceChanged_locker)
                RemoveInterfaceChangedHandler(value);
        }

        /// <summary>
        /// The null-conditional call reads the field once, so an unsubscribe on another thread
        /// cannot make it null between the check and the call. Handlers run synchronously on the
        /// raising thread, and an exception from a handler propagates into the scan step that
        /// raised it.
        /// </summary>
        protected void RaiseInterfaceChanged(EInterface? oAD_Interface)
        {
            _interfaceChangedEvent?.Invoke(this, new InterfaceChangedEvent(oAD_Interface));
        }

        private void AddAddressChangedHandler(AdressChangedEventHandler value)
        {
            AdressChangedEventHandler oldHandler = _deviceAddressChangedEvent;
            AdressChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                AdressChangedEventHandler newHandler = (AdressChangedEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<AdressChangedEventHandler>(ref _deviceAddressChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveAddressChangedHandler(AdressChangedEventHandler value)
        {
            AdressChangedEventHandler oldHandler = _deviceAddressChangedEvent;
            AdressChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                AdressChangedEventHandler newHandler = (AdressChangedEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<AdressChangedEventHandler>(ref _deviceAddressChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeAddressChanged(AdressChangedEventHandler value)
        {
            lock (_aD_OnDeviceAddressChanged_locker)
                AddAddressChangedHandler(value);
        }

        public void UnsubscribeAddressChanged(AdressChangedEventHandler value)
        {
            lock (_aD_OnDeviceAddressChanged_locker)
                RemoveAddressChangedHandler(value);
        }

        protected void RaiseAddressChanged(string oAD_Address)
        {
            // In this class it is raised only from SetPathEnd, with null.
            _deviceAddressChangedEvent?.Invoke(this, new AdressChangedEvent(oAD_Address));
        }

        private void AddBaudRateChangedHandler(BaudRateChangedEventHandler value)
        {
            BaudRateChangedEventHandler oldHandler = _baudRateChangedEvent;
            BaudRateChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                BaudRateChangedEventHandler newHandler = (BaudRateChangedEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<BaudRateChangedEventHandler>(ref _baudRateChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveBaudRateChangedHandler(BaudRateChangedEventHandler value)
        {
            BaudRateChangedEventHandler oldHandler = _baudRateChangedEvent;
            BaudRateChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                BaudRateChangedEventHandler newHandler = (BaudRateChangedEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<BaudRateChangedEventHandler>(ref _baudRateChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeBaudRateChanged(BaudRateChangedEventHandler value)
        {
            lock (_baudRateChangedEvent_locker)
                AddBaudRateChangedHandler(value);
        }

        public void UnsubscribeBaudRateChanged(BaudRateChangedEventHandler value)
        {
            lock (_baudRateChangedEvent_locker)
                RemoveBaudRateChangedHandler(value);
        }

        protected void RaiseBaudRateChanged(string oBaudRate)
        {
            _baudRateChangedEvent?.Invoke(this, new BaudRateChangedEvent(oBaudRate));
        }

        private void AddResourceChangedHandler(ResourceChangedEventHandler value)
        {
            ResourceChangedEventHandler oldHandler = _modelChangedEvent;
            ResourceChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                ResourceChangedEventHandler newHandler = (ResourceChangedEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<ResourceChangedEventHandler>(ref _modelChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveResourceChangedHandler(ResourceChangedEventHandler value)
        {
            ResourceChangedEventHandler oldHandler = _modelChangedEvent;
            ResourceChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                ResourceChangedEventHandler newHandler = (ResourceChangedEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<ResourceChangedEventHandler>(ref _modelChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeResourceChanged(ResourceChangedEventHandler value)
        {
            lock (_aD_OnResourceChanged_locker)
                AddResourceChangedHandler(value);
        }

        public void UnsubscribeResourceChanged(ResourceChangedEventHandler value)
        {
            lock (_aD_OnResourceChanged_locker)
                RemoveResourceChangedHandler(value);
        }

        protected void RaiseResourceChanged(string oAD_Model)
        {
            // DiscoverDevices raises it with the resource about to be swept, before the derived
            // sweep starts.
            _modelChangedEvent?.Invoke(this, new ResourceChangedEvent(oAD_Model));
        }

        private void AddLanguageChangedHandler(LanguageChangedEventHandler value)
        {
            LanguageChangedEventHandler oldHandler = _languageChangedEvent;
            LanguageChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                LanguageChangedEventHandler newHandler = (LanguageChangedEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<LanguageChangedEventHandler>(ref _languageChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveLanguageChangedHandler(LanguageChangedEventHandler value)
        {
            LanguageChangedEventHandler oldHandler = _languageChangedEvent;
            LanguageChangedEventHandler assumed;
            do
            {
                assumed = oldHandler;
                LanguageChangedEventHandler newHandler = (LanguageChangedEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<LanguageChangedEventHandler>(ref _languageChangedEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeLanguageChanged(LanguageChangedEventHandler value)
        {
            lock (_aD_OnLanguageChanged_locker)
                AddLanguageChangedHandler(value);
        }

        public void UnsubscribeLanguageChanged(LanguageChangedEventHandler value)
        {
            lock (_aD_OnLanguageChanged_locker)
                RemoveLanguageChangedHandler(value);
        }

        /// <summary>
        /// Raises the language event. A null argument clears the displayed language.
        /// </summary>
        protected void RaiseLanguageChanged(ELanguage? oAD_Language)
        {
            _languageChangedEvent?.Invoke(this, new LanguageChangedEvent(oAD_Language));
        }

        private void AddMdnsDevicesHandler(FoundmDNSDevicesEventHandler value)
        {
            FoundmDNSDevicesEventHandler oldHandler = _foundmDNSDevicesEvent;
            FoundmDNSDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundmDNSDevicesEventHandler newHandler = (FoundmDNSDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundmDNSDevicesEventHandler>(ref _foundmDNSDevicesEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveMdnsDevicesHandler(FoundmDNSDevicesEventHandler value)
        {
            FoundmDNSDevicesEventHandler oldHandler = _foundmDNSDevicesEvent;
            FoundmDNSDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundmDNSDevicesEventHandler newHandler = (FoundmDNSDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundmDNSDevicesEventHandler>(ref _foundmDNSDevicesEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeMdnsDevices(FoundmDNSDevicesEventHandler value)
        {
            lock (_FoundmDNSDevicesEventHandler_locker)
                AddMdnsDevicesHandler(value);
        }

        public void UnsubscribeMdnsDevices(FoundmDNSDevicesEventHandler value)
        {
            lock (_FoundmDNSDevicesEventHandler_locker)
                RemoveMdnsDevicesHandler(value);
        }

        protected void RaiseMdnsDevicesFound(IEnumerable<string> AvailableDevicesIP)
        {
            // Receives the values of the mDNS scan before they are flipped and merged with the
            // other LAN sources.
            _foundmDNSDevicesEvent?.Invoke(this, new FoundmDNSDevicesEvent(AvailableDevicesIP));
        }

        private void AddArpDevicesHandler(FoundARPDevicesEventHandler value)
        {
            FoundARPDevicesEventHandler oldHandler = _foundARPDevicesEvent;
            FoundARPDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundARPDevicesEventHandler newHandler = (FoundARPDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundARPDevicesEventHandler>(ref _foundARPDevicesEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveArpDevicesHandler(FoundARPDevicesEventHandler value)
        {
            FoundARPDevicesEventHandler oldHandler = _foundARPDevicesEvent;
            FoundARPDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundARPDevicesEventHandler newHandler = (FoundARPDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundARPDevicesEventHandler>(ref _foundARPDevicesEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeArpDevices(FoundARPDevicesEventHandler value)
        {
            lock (_FoundARPDevicesEventHandler_locker)
                AddArpDevicesHandler(value);
        }

        public void UnsubscribeArpDevices(FoundARPDevicesEventHandler value)
        {
            lock (_FoundARPDevicesEventHandler_locker)
                RemoveArpDevicesHandler(value);
        }

        protected void RaiseArpDevicesFound(IEnumerable<string> AvailableDevicesIP)
        {
            // Receives the ARP entries exactly as IpHelper returned them.
            _foundARPDevicesEvent?.Invoke(this, new FoundARPDevicesEvent(AvailableDevicesIP));
        }

        private void AddVxi11DevicesHandler(FoundVXI11DevicesEventHandler value)
        {
            FoundVXI11DevicesEventHandler oldHandler = _foundVXI11DevicesEvent;
            FoundVXI11DevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundVXI11DevicesEventHandler newHandler = (FoundVXI11DevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundVXI11DevicesEventHandler>(ref _foundVXI11DevicesEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveVxi11DevicesHandler(FoundVXI11DevicesEventHandler value)
        {
            FoundVXI11DevicesEventHandler oldHandler = _foundVXI11DevicesEvent;
            FoundVXI11DevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundVXI11DevicesEventHandler newHandler = (FoundVXI11DevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundVXI11DevicesEventHandler>(ref _foundVXI11DevicesEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeVxi11Devices(FoundVXI11DevicesEventHandler value)
        {
            lock (_FoundVXI11DiscoveryEventHandler_locker)
                AddVxi11DevicesHandler(value);
        }

        public void UnsubscribeVxi11Devices(FoundVXI11DevicesEventHandler value)
        {
            lock (_FoundVXI11DiscoveryEventHandler_locker)
                RemoveVxi11DevicesHandler(value);
        }

        protected void RaiseVxi11DevicesFound(IEnumerable<string> AvailableDevicesIP)
        {
            // Receives the values of the VXI-11 result before flipping and merging.
            _foundVXI11DevicesEvent?.Invoke(this, new FoundVXI11DevicesEvent(AvailableDevicesIP));
        }

        private void AddUsbDevicesHandler(FoundUSBDevicesEventHandler value)
        {
            FoundUSBDevicesEventHandler oldHandler = _foundUSBDeviceCOMPortEvent;
            FoundUSBDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundUSBDevicesEventHandler newHandler = (FoundUSBDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundUSBDevicesEventHandler>(ref _foundUSBDeviceCOMPortEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveUsbDevicesHandler(FoundUSBDevicesEventHandler value)
        {
            FoundUSBDevicesEventHandler oldHandler = _foundUSBDeviceCOMPortEvent;
            FoundUSBDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundUSBDevicesEventHandler newHandler = (FoundUSBDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundUSBDevicesEventHandler>(ref _foundUSBDeviceCOMPortEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeUsbDevices(FoundUSBDevicesEventHandler value)
        {
            lock (_FoundUSBDevicesEventHandler_locker)
                AddUsbDevicesHandler(value);
        }

        public void UnsubscribeUsbDevices(FoundUSBDevicesEventHandler value)
        {
            lock (_FoundUSBDevicesEventHandler_locker)
                RemoveUsbDevicesHandler(value);
        }

        protected void RaiseUsbDevicesFound(IEnumerable<string> AvailableDevicesCOMPort)
        {
            // Raised once per scan with the USB COM port list whenever USB detection is enabled,
            // even when the list is empty.
            _foundUSBDeviceCOMPortEvent?.Invoke(this, new FoundUSBDevicesEvent(AvailableDevicesCOMPort));
        }

        private void AddRsDevicesHandler(FoundRSDevicesEventHandler value)
        {
            FoundRSDevicesEventHandler oldHandler = _foundRSDeviceCOMPortEvent;
            FoundRSDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundRSDevicesEventHandler newHandler = (FoundRSDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundRSDevicesEventHandler>(ref _foundRSDeviceCOMPortEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveRsDevicesHandler(FoundRSDevicesEventHandler value)
        {
            FoundRSDevicesEventHandler oldHandler = _foundRSDeviceCOMPortEvent;
            FoundRSDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundRSDevicesEventHandler newHandler = (FoundRSDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundRSDevicesEventHandler>(ref _foundRSDeviceCOMPortEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeRsDevices(FoundRSDevicesEventHandler value)
        {
            lock (_FoundRSDevicesEventHandler_locker)
                AddRsDevicesHandler(value);
        }

        public void UnsubscribeRsDevices(FoundRSDevicesEventHandler value)
        {
            lock (_FoundRSDevicesEventHandler_locker)
                RemoveRsDevicesHandler(value);
        }

        protected void RaiseRsDevicesFound(IEnumerable<string> AvailableDevicesCOMPort)
        {
            // Raised with the COM ports left after the USB ones are removed, even when none are
            // left.
            _foundRSDeviceCOMPortEvent?.Invoke(this, new FoundRSDevicesEvent(AvailableDevicesCOMPort));
        }

        private void AddEtherCatDevicesHandler(FoundEtherCATDevicesEventHandler value)
        {
            FoundEtherCATDevicesEventHandler oldHandler = _foundEtherCATResourceEvent;
            FoundEtherCATDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundEtherCATDevicesEventHandler newHandler = (FoundEtherCATDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundEtherCATDevicesEventHandler>(ref _foundEtherCATResourceEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveEtherCatDevicesHandler(FoundEtherCATDevicesEventHandler value)
        {
            FoundEtherCATDevicesEventHandler oldHandler = _foundEtherCATResourceEvent;
            FoundEtherCATDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundEtherCATDevicesEventHandler newHandler = (FoundEtherCATDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundEtherCATDevicesEventHandler>(ref _foundEtherCATResourceEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeEtherCatDevices(FoundEtherCATDevicesEventHandler value)
        {
            lock (_FoundEtherCATDevicesEventHandler_locker)
                AddEtherCatDevicesHandler(value);
        }

        public void UnsubscribeEtherCatDevices(FoundEtherCATDevicesEventHandler value)
        {
            lock (_FoundEtherCATDevicesEventHandler_locker)
                RemoveEtherCatDevicesHandler(value);
        }

        protected void RaiseEtherCatDevicesFound(Dictionary<string, IEnumerable<string>> AvailableDevices)
        {
            // Receives the adapter-to-slaves dictionary, which holds only adapters with at least
            // one slave.
            _foundEtherCATResourceEvent?.Invoke(this, new FoundEtherCATDevicesEvent(AvailableDevices));
        }

        private void AddModbusDevicesHandler(FoundModbusDevicesEventHandler value)
        {
            FoundModbusDevicesEventHandler oldHandler = _foundModbusResourceEvent;
            FoundModbusDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundModbusDevicesEventHandler newHandler = (FoundModbusDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundModbusDevicesEventHandler>(ref _foundModbusResourceEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveModbusDevicesHandler(FoundModbusDevicesEventHandler value)
        {
            FoundModbusDevicesEventHandler oldHandler = _foundModbusResourceEvent;
            FoundModbusDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundModbusDevicesEventHandler newHandler = (FoundModbusDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundModbusDevicesEventHandler>(ref _foundModbusResourceEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeModbusDevices(FoundModbusDevicesEventHandler value)
        {
            lock (_FoundModbusDevicesEventHandler_locker)
                AddModbusDevicesHandler(value);
        }

        public void UnsubscribeModbusDevices(FoundModbusDevicesEventHandler value)
        {
            lock (_FoundModbusDevicesEventHandler_locker)
                RemoveModbusDevicesHandler(value);
        }

        protected void RaiseModbusDevicesFound(IEnumerable<string> AvailableDevicesIP)
        {
            // Raised with the addresses from NetworkDeviceFinder whenever Modbus detection is
            // enabled, empty or not.
            _foundModbusResourceEvent?.Invoke(this, new FoundModbusDevicesEvent(AvailableDevicesIP));
        }

        private void AddIeeeDevicesHandler(FoundIEEEDevicesEventHandler value)
        {
            FoundIEEEDevicesEventHandler oldHandler = _foundGPIBResourceEvent;
            FoundIEEEDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundIEEEDevicesEventHandler newHandler = (FoundIEEEDevicesEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundIEEEDevicesEventHandler>(ref _foundGPIBResourceEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveIeeeDevicesHandler(FoundIEEEDevicesEventHandler value)
        {
            FoundIEEEDevicesEventHandler oldHandler = _foundGPIBResourceEvent;
            FoundIEEEDevicesEventHandler assumed;
            do
            {
                assumed = oldHandler;
                FoundIEEEDevicesEventHandler newHandler = (FoundIEEEDevicesEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<FoundIEEEDevicesEventHandler>(ref _foundGPIBResourceEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        public void SubscribeIeeeDevices(FoundIEEEDevicesEventHandler value)
        {
            lock (_FoundIEEEDevicesEventHandler_locker)
                AddIeeeDevicesHandler(value);
        }

        public void UnsubscribeIeeeDevices(FoundIEEEDevicesEventHandler value)
        {
            lock (_FoundIEEEDevicesEventHandler_locker)
                RemoveIeeeDevicesHandler(value);
        }

        protected void RaiseIeeeDevicesFound(IEnumerable<string> AvailableResources)
        {
            // Raised with the VISA GPIB resource list when IEEE detection is on and VISA is
            // available.
            _foundGPIBResourceEvent?.Invoke(this, new FoundIEEEDevicesEvent(AvailableResources));
        }

        private void AddDeviceFoundHandler(DeviceFoundEventHandler value)
        {
            DeviceFoundEventHandler oldHandler = _deviceFoundEvent;
            DeviceFoundEventHandler assumed;
            do
            {
                assumed = oldHandler;
                DeviceFoundEventHandler newHandler = (DeviceFoundEventHandler)Delegate.Combine(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<DeviceFoundEventHandler>(ref _deviceFoundEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        private void RemoveDeviceFoundHandler(DeviceFoundEventHandler value)
        {
            DeviceFoundEventHandler oldHandler = _deviceFoundEvent;
            DeviceFoundEventHandler assumed;
            do
            {
                assumed = oldHandler;
                DeviceFoundEventHandler newHandler = (DeviceFoundEventHandler)Delegate.Remove(assumed, value);
                oldHandler = System.Threading.Interlocked.CompareExchange<DeviceFoundEventHandler>(ref _deviceFoundEvent, newHandler, assumed);
            }
            while (oldHandler != assumed);
        }

        /// <summary>
        /// Subscribers get each group as soon as it is found; the complete list arrives separately
        /// through the devices-found callback at the end.
        /// </summary>
        public void SubscribeDeviceFound(DeviceFoundEventHandler value)
        {
            lock (_DeviceFoundEventHandler_locker)
                AddDeviceFoundHandler(value);
        }

        public void UnsubscribeDeviceFound(DeviceFoundEventHandler value)
        {
            lock (_DeviceFoundEventHandler_locker)
                RemoveDeviceFoundHandler(value);
        }

        protected void RaiseDeviceFound(IEnumerable<Tuple<IDeviceProp, string, int>> devicesChain)
        {
            // Raised once per group: ProbeAddress raises it before storing the group in
            // DeviceGroups, and ProbeEtherCatTree after storing it.
            _deviceFoundEvent?.Invoke(this, new DeviceFoundEvent(devicesChain));
        }
        #endregion Aux Methods
    }

}
