using System;
using System.Collections.Generic;
using System.Threading;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.AutoDetection.Events;
using AutoDetection;

namespace VirtualControlPanel.AutoDetection
{
    /// <summary>
    /// It is a public class that contains properties and methods to scan all interfaces for power sources or devices
    /// </summary>
    public class AutoDetect
    {
        /// <summary>
        /// Options for filtration scan process by interfaces
        /// </summary>
        private readonly AutoDetectOptions Options;

        public ContinuousScaaning HasToStop { get; set; }
        /// <summary>
        /// Like the other callbacks, this is captured when StartScan runs. Set it before calling
        /// StartScan.
        /// </summary>
        public Action<int> UpdateProgressValue { get; set; }
        public Action<bool> UpdateProgressVisibility { get; set; }
        /// <summary>
        /// Each inner sequence is a chain of tuples holding device properties, an address and a
        /// count, the same shape that DeviceFound carries.
        /// </summary>
        public Action<IEnumerable<IEnumerable<Tuple<IDeviceProp, string, int>>>> GetResultByCallBack { get; set; }

        /// <summary>
        /// Argument constructor of <see cref="AutoDetect"/> class
        /// </summary>
        /// <param name="filtration"><see cref="AutoDetectOptions"/> property</param>
        public AutoDetect(AutoDetectOptions filtration)
        {
            // The options object is stored as given, with no null check and no copy. Later changes
            // the caller makes to it are seen by any scan started afterwards.
            Options = filtration;
        }

        /// <summary>
        /// Default constructor of <see cref="AutoDetect"/> class
        /// </summary>
        public AutoDetect()
        {
            // With default options, the filtration is whatever AutoDetectOptions' own constructor
            // sets.
            Options = new AutoDetectOptions();
        }

        /// <summary>
        /// New thread to scan all interfaces and to find power sources or devices in network
        /// </summary>
        public void StartScan()
        {
            // A new scanner is built on every call, so callbacks and subscriptions never pile up
            // across scans. Calling this again while a scan runs starts a second, independent scan
            // over the same Options instance.
            DeviceScanner scan = new DeviceScanner(Options);
            scan.SetProgressReporter(scan.GetProgressReporter() + UpdateProgressValue);
            scan.SetScanStateNotifier(scan.GetScanStateNotifier() + UpdateProgressVisibility);
            // HasToStop is read once here and combined into the scanner's delegate, so replacing
            // it later does not reach the running scan.
            scan.SetContinuousScanner(scan.GetContinuousScanner() + HasToStop);
            // Delegate '+' creates a new combined delegate from the values present right now.
            // Assigning GetResultByCallBack after StartScan therefore has no effect on a scan
            // already started. If GetResultByCallBack is null, the result is just the scanner's
            // existing notifier.
            scan.SetDevicesFoundNotifier(scan.GetDevicesFoundNotifier() + GetResultByCallBack);
            // Each subscription forwards the scanner's event to this object's matching public
            // event, with this object as sender. If the scanner raises these events from inside
            // its StartScan, the handlers run on the scan thread, not the caller's. UI handlers
            // then need to marshal back to their own thread.
            scan.SubscribeInterfaceChanged((o, ev) => PublishInterfaceChangedEvent(ev.Interface));
            scan.SubscribeLanguageChanged((o, ev) => PublishLanguageChangedEvent(ev.Language));
            scan.SubscribeAddressChanged((o, ev) => PublishAddressChangedEvent(ev.Address));
            scan.SubscribeResourceChanged((o, ev) => PublishResourceChangedEvent(ev.Resource));
            scan.SubscribeBaudRateChanged((o, ev) => PublishBaudRateChangedEvent(ev.BaudRate));
            scan.SubscribeMdnsDevices((o, ev) => PublishmDNSDevicesEvent(ev.AvailableDevicesIP));
            scan.SubscribeArpDevices((o, ev) => PublishFoundARPDevicesEvent(ev.AvailableDevicesIP));
            scan.SubscribeVxi11Devices((o, ev) => PublishVXI11DevicesEvent(ev.AvailableDevicesIP));
            scan.SubscribeUsbDevices((o, ev) => PublishUSBDevicesEvent(ev.AvailableDevicesCOMPort));
            scan.SubscribeRsDevices((o, ev) => PublishRSDevicesEvent(ev.AvailableDevicesCOMPort));
            scan.SubscribeEtherCatDevices((o, ev) => PublishEtherCATDevicesEvent(ev.AvailableDevices));
            scan.SubscribeIeeeDevices((o, ev) => PublishIEEEDevicesEvent(ev.AvailableResources));
            scan.SubscribeModbusDevices((o, ev) => PublishModbusDevicesEvent(ev.AvailableDevicesIP));
            // DeviceFound receives the whole chain in one event, not one event per device.
            scan.SubscribeDeviceFound((o, ev) => PublishDeviceFoundEvent(ev.DevicesChain));
            // No reference to the thread is kept, so the caller cannot join or wait on it from
            // here. Stopping must go through the HasToStop callback.
            Thread th = new Thread(scan.StartScan);
            // A new Thread is a foreground thread by default, so the process stays alive until the
            // scan returns. StartScan itself returns at once, before any device is found.
            th.Start();
        }

        #region Event Publishers

        /// <summary>
        /// Event to track when a new network protocol interface is selected
        /// </summary>
        public event InterfaceChangedEventHandler InterfaceChanged;
        /// <summary>
        /// Creates event in response to change of new network protocol interface selection
        /// </summary>
        /// <param name="Interface">The most recent network protocol interface selected</param>
        protected void PublishInterfaceChangedEvent(EInterface? Interface)
        {
            //if we need to publish the event and handler is not null   
            if (InterfaceChanged != null)
            {
                // raise an event  
                InterfaceChanged(this, new InterfaceChangedEvent(Interface));
            }
        }

        /// <summary>
        /// Event to track when the IP Address has changed
        /// </summary>
        public event AdressChangedEventHandler AddressChanged;
        /// <summary>
        /// Creates event in response to change of IP Address
        /// </summary>
        /// <param name="newAddress">The most recent IP Address selected</param>
        private void PublishAddressChangedEvent(string newAddress)
        {
            //if we need to publish the event and handler is not null   
            if (AddressChanged != null)
            {
                // raise an event  
                AddressChanged(this, new AdressChangedEvent(newAddress));
            }
        }

        /// <summary>
        /// Event to track when the Baud Rate selection has changed
        /// </summary>
        public event BaudRateChangedEventHandler BaudRateChanged;
        /// <summary>
        /// Creates event in response to change of Baud Rate selection 
        /// </summary>
        /// <param name="newBaudRate">The most recent Baud Rate selected</param>
        private void PublishBaudRateChangedEvent(string newBaudRate)
        {
            //if we need to publish the event and handler is not null   
            if (BaudRateChanged != null)
            {
                // raise an event  
                BaudRateChanged(this, new BaudRateChangedEvent(newBaudRate));
            }
        }

        /// <summary>
        /// Event to track when the Resource Address has changed
        /// </summary>
        public event ResourceChangedEventHandler ResourceChanged;
        /// <summary>
        /// Creates event in response to change of IEEE Resource Address
        /// </summary>
        /// <param name="_IEEEResource">The most recent IEEE Resource selected</param>
        private void PublishResourceChangedEvent(string _IEEEResource)
        {
            //if we need to publish the event and handler is not null   
            if (ResourceChanged != null)
            {
                // raise an event  
                ResourceChanged(this, new ResourceChangedEvent(_IEEEResource));
            }
        }

        /// <summary>
        /// Event to track when the LanguageChanged has changed
        /// </summary>
        public event LanguageChangedEventHandler LanguageChanged;
        /// <summary>
        /// Creates event in response to change of selected language
        /// </summary>
        /// <param name="Language">The most recent language selected</param>
        protected void PublishLanguageChangedEvent(ELanguage? Language)
        {
            //if we need to publish the event and handler is not null   
            if (LanguageChanged != null)
            {
                // raise an event  
                LanguageChanged(this, new LanguageChangedEvent(Language));
            }
        }

        /// <summary>
        /// Event to track when we found mDNS devices
        /// </summary>
        public event FoundmDNSDevicesEventHandler FoundmDNSDevices;
        /// <summary>
        /// Created event in response to when we found mDNS devices
        /// </summary>
        /// <param name="_mDNS_AvailableDevicesIP">List of found mDNS devices</param>
        private void PublishmDNSDevicesEvent(IEnumerable<string> _mDNS_AvailableDevicesIP)
        {
            //if we need to publish the event and handler is not null   
            if (FoundmDNSDevices != null)
            {
                // raise an event  
                FoundmDNSDevices(this, new FoundmDNSDevicesEvent(_mDNS_AvailableDevicesIP));
            }
        }

        /// <summary>
        /// Event to track when we found ARP devices
        /// </summary>
        public event FoundARPDevicesEventHandler FoundARPDevices;
        /// <summary>
        /// Created event in response to when we found ARP devices
        /// </summary>
        /// <param name="AvailableDevicesIP">List of found ARP devices</param>
        protected void PublishFoundARPDevicesEvent(IEnumerable<string> AvailableDevicesIP)
        {
            //if we need to publish the event and handler is not null   
            if (FoundARPDevices != null)
            {
                // raise an event  
                FoundARPDevices(this, new FoundARPDevicesEvent(AvailableDevicesIP));
            }
        }

        /// <summary>
        /// Event to track when we found VXI11 devices
        /// </summary>
        public event FoundVXI11DevicesEventHandler FoundVXI11Devices;
        /// <summary>
        /// Created event in response to when we found VXI11 devices
        /// </summary>
        /// <param name="_VXI11_AvailableDevicesIP">List of found VXI11 devices</param>
        private void PublishVXI11DevicesEvent(IEnumerable<string> _VXI11_AvailableDevicesIP)
        {
            //if we need to publish the event and handler is not null   
            if (FoundVXI11Devices != null)
            {
                // raise an event  
                FoundVXI11Devices(this, new FoundVXI11DevicesEvent(_VXI11_AvailableDevicesIP));
            }
        }

        /// <summary>
        /// Event to track when we found USB devices
        /// </summary>
        public event FoundUSBDevicesEventHandler FoundUSBDevices;
        /// <summary>
        /// Created event in response to when we found USB devices
        /// </summary>
        /// <param name="_USB_AvailableDevicesCOMPort">List of found USB devices</param>
        private void PublishUSBDevicesEvent(IEnumerable<string> _USB_AvailableDevicesCOMPort)
        {
            //if we need to publish the event and handler is not null   
            if (FoundUSBDevices != null)
            {
                // raise an event  
                FoundUSBDevices(this, new FoundUSBDevicesEvent(_USB_AvailableDevicesCOMPort));
            }
        }

        /// <summary>
        /// Event to track when we found RS232 devices
        /// </summary>
        public event FoundRSDevicesEventHandler FoundRSDevices;
        /// <summary>
        /// Created event in response to when we found RS232 devices
        /// </summary>
        /// <param name="_RS_AvailableDevicesCOMPort">List of found RS232 devices</param>
        private void PublishRSDevicesEvent(IEnumerable<string> _RS_AvailableDevicesCOMPort)
        {
            //if we need to publish the event and handler is not null   
            if (FoundRSDevices != null)
            {
                // raise an event  
                FoundRSDevices(this, new FoundRSDevicesEvent(_RS_AvailableDevicesCOMPort));
            }
        }

        /// <summary>
        /// Event to track when we found EtherCAT devices
        /// </summary>
        public event FoundEtherCATDevicesEventHandler FoundEtherCATDevices;
        /// <summary>
        /// Created event in response to when we found EtherCAT devices
        /// </summary>
        /// <param name="AvailableDevices">Dictionary of found EtherCAT devices</param>
        protected void PublishEtherCATDevicesEvent(Dictionary<string, IEnumerable<string>> AvailableDevices)
        {
            //if we need to publish the event and handler is not null   
            if (FoundEtherCATDevices != null)
            {
                // raise an event  
                FoundEtherCATDevices(this, new FoundEtherCATDevicesEvent(AvailableDevices));
            }
        }

        /// <summary>
        /// Event to track when we found Modbus devices
        /// </summary>
        public event FoundModbusDevicesEventHandler FoundModbusDevices;
        /// <summary>
        /// Created event in response to when we found Modbus devices
        /// </summary>
        /// <param name="_Modbus_AvailableDevicesIP">List of found Modbus devices</param>
        private void PublishModbusDevicesEvent(IEnumerable<string> _Modbus_AvailableDevicesIP)
        {
            //if we need to publish the event and handler is not null   
            if (FoundModbusDevices != null)
            {
                // raise an event  
                FoundModbusDevices(this, new FoundModbusDevicesEvent(_Modbus_AvailableDevicesIP));
            }
        }

        /// <summary>
        /// Event to track when we found IEEE devices
        /// </summary>
        public event FoundIEEEDevicesEventHandler FoundIEEEDevices;
        /// <summary>
        /// Created event in response to when we found IEEE devices
        /// </summary>
        /// <param name="AvailableResources">List of found IEEE devices</param>
        protected void PublishIEEEDevicesEvent(IEnumerable<string> AvailableResources)
        {
            //if we need to publish the event and handler is not null   
            if (FoundIEEEDevices != null)
            {
                // raise an event  
                FoundIEEEDevices(this, new FoundIEEEDevicesEvent(AvailableResources));
            }
        }

        /// <summary>
        /// Event to track when we found devices
        /// </summary>
        public event DeviceFoundEventHandler DeviceFound;
        /// <summary>
        /// Created event in response to when we found devices
        /// </summary>
        /// <param name="DevicesChain">Tuple with properties, adress and found amout devices</param>
        protected void PublishDeviceFoundEvent(IEnumerable<Tuple<IDeviceProp, string, int>> DevicesChain)
        {
            //if we need to publish the event and handler is not null   
            if (DeviceFound != null)
            {
                // raise an event  
                DeviceFound(this, new DeviceFoundEvent(DevicesChain));
            }
        }

        #endregion
    }
}
