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
        /// The list is stored as given as the COM port list.
        /// </summary>
        public FoundUSBDevicesEvent(IEnumerable<string> AvailableDevicesCOMPort)
        {
            this.AvailableDevicesCOMPort = AvailableDevicesCOMPort;
        }

        public IEnumerable<string> AvailableDevicesCOMPort
        {
            get { return _availableDevicesCOMPort; }
            set { _availableDevicesCOMPort = value; }
        }
    }
}
