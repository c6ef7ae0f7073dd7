using System;
using System.Collections.Generic;

namespace VirtualControlPanel.AutoDetection.Events
{
    /// <summary>
    /// Event data that carries the COM port names found by a USB scan to subscribers.
    /// </summary>
    public class FoundUSBDevicesEvent : EventArgs
    {
        private IEnumerable<string> _availableDevicesCOMPort;

        /// <summary>
        /// The parameter name says IP, but the value is stored as the COM port list.
        /// </summary>
        public FoundUSBDevicesEvent(IEnumerable<string> AvailableDevicesIP)
        {
            this.AvailableDevicesCOMPort = AvailableDevicesIP;
        }

        public IEnumerable<string> AvailableDevicesCOMPort
        {
            get { return _availableDevicesCOMPort; }
            set { _availableDevicesCOMPort = value; }
        }
    }
}
