/*
 * Defines the EventArgs types that carry auto-detection results and progress to listeners. Each
 * one wraps a single value: the constructor assigns it through the public setter, which stores the
 * reference as given with no check or copy, so null is accepted and any handler can replace the
 * value that later handlers read.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
    using System;
    using System.Collections.Generic;
    using VirtualControlPanel.Products.Interfaces;

    /// <summary>
    /// Holds the current address as text; nothing parses it, so any string is accepted.
    /// </summary>
    public class AdressChangedEvent : EventArgs
    {
        private string address;

        public AdressChangedEvent(string Address)
        {
            this.Address = Address;
        }

        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                this.address = value;
            }
        }
    }

    /// <summary>
    /// Holds the baud rate as text rather than a number, unchecked.
    /// </summary>
    public class BaudRateChangedEvent : EventArgs
    {
        private string baudRate;

        public BaudRateChangedEvent(string BaudRate)
        {
            this.BaudRate = BaudRate;
        }

        public string BaudRate
        {
            get
            {
                return this.baudRate;
            }
            set
            {
                this.baudRate = value;
            }
        }
    }

    /// <summary>
    /// Carries found devices in the same tuple shape that the DeviceScanner discovery methods
    /// return.
    /// </summary>
    public class DeviceFoundEvent : EventArgs
    {
        private IEnumerable<Tuple<IDeviceProp, string, int>> devicesChain;

        public DeviceFoundEvent(IEnumerable<Tuple<IDeviceProp, string, int>> DevicesChain)
        {
            this.DevicesChain = DevicesChain;
        }

        /// <summary>
        /// Handlers can set this too, so the sequence seen by a later handler may differ from the
        /// one raised.
        /// </summary>
        public IEnumerable<Tuple<IDeviceProp, string, int>> DevicesChain
        {
            get
            {
                return this.devicesChain;
            }
            set
            {
                this.devicesChain = value;
            }
        }
    }

    /// <summary>
    /// Carries discovered device IPs; the sequence is kept as passed, so a lazy one is re-evaluated
    /// each time a handler enumerates it.
    /// </summary>
    public class FoundARPDevicesEvent : EventArgs
    {
        private IEnumerable<string> availableDevicesIP;

        public FoundARPDevicesEvent(IEnumerable<string> AvailableDevicesIP)
        {
            this.AvailableDevicesIP = AvailableDevicesIP;
        }

        public IEnumerable<string> AvailableDevicesIP
        {
            get
            {
                return this.availableDevicesIP;
            }
            set
            {
                this.availableDevicesIP = value;
            }
        }
    }

    /// <summary>
    /// Maps each string key to its own sequence of strings; the dictionary is stored as passed, so
    /// later changes by the sender are visible to handlers.
    /// </summary>
    public class FoundEtherCATDevicesEvent : EventArgs
    {
        private Dictionary<string, IEnumerable<string>> availableDevices;

        public FoundEtherCATDevicesEvent(Dictionary<string, IEnumerable<string>> AvailableDevices)
        {
            this.AvailableDevices = AvailableDevices;
        }

        public Dictionary<string, IEnumerable<string>> AvailableDevices
        {
            get
            {
                return this.availableDevices;
            }
            set
            {
                this.availableDevices = value;
            }
        }
    }

    /// <summary>
    /// Carries IEEE resource names as strings.
    /// </summary>
    public class FoundIEEEDevicesEvent : EventArgs
    {
        private IEnumerable<string> availableResources;

        public FoundIEEEDevicesEvent(IEnumerable<string> AvailableResources)
        {
            this.AvailableResources = AvailableResources;
        }

        public IEnumerable<string> AvailableResources
        {
            get
            {
                return this.availableResources;
            }
            set
            {
                this.availableResources = value;
            }
        }
    }

    /// <summary>
    /// Carries IP strings for devices found by mDNS.
    /// </summary>
    public class FoundmDNSDevicesEvent : EventArgs
    {
        private IEnumerable<string> availableDevicesIP;

        public FoundmDNSDevicesEvent(IEnumerable<string> AvailableDevicesIP)
        {
            this.AvailableDevicesIP = AvailableDevicesIP;
        }

        public IEnumerable<string> AvailableDevicesIP
        {
            get
            {
                return this.availableDevicesIP;
            }
            set
            {
                this.availableDevicesIP = value;
            }
        }
    }

    /// <summary>
    /// Carries IP strings for devices found over Modbus.
    /// </summary>
    public class FoundModbusDevicesEvent : EventArgs
    {
        private IEnumerable<string> availableDevicesIP;

        public FoundModbusDevicesEvent(IEnumerable<string> AvailableDevicesIP)
        {
            this.AvailableDevicesIP = AvailableDevicesIP;
        }

        public IEnumerable<string> AvailableDevicesIP
        {
            get
            {
                return this.availableDevicesIP;
            }
            set
            {
                this.availableDevicesIP = value;
            }
        }
    }

    /// <summary>
    /// Carries COM port names for RS devices as strings.
    /// </summary>
    public class FoundRSDevicesEvent : EventArgs
    {
        private IEnumerable<string> availableDevicesCOMPort;

        public FoundRSDevicesEvent(IEnumerable<string> AvailableDevicesCOMPort)
        {
            this.AvailableDevicesCOMPort = AvailableDevicesCOMPort;
        }

        public IEnumerable<string> AvailableDevicesCOMPort
        {
            get
            {
                return this.availableDevicesCOMPort;
            }
            set
            {
                this.availableDevicesCOMPort = value;
            }
        }
    }
}
