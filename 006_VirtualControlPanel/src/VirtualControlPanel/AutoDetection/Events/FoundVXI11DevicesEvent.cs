/*
 * Event data carrying the IP addresses of found VXI-11 devices. The constructor stores the given
 * sequence by reference without copying it, and the setter lets handlers replace it.
 */
using System;
using System.Collections.Generic;

namespace VirtualControlPanel.AutoDetection.Events
{
    public class FoundVXI11DevicesEvent : EventArgs
    {
        private IEnumerable<string> _availableDevicesIP;

        public FoundVXI11DevicesEvent(IEnumerable<string> AvailableDevicesIP)
        {
            this.AvailableDevicesIP = AvailableDevicesIP;
        }

        public IEnumerable<string> AvailableDevicesIP
        {
            get { return _availableDevicesIP; }
            set { _availableDevicesIP = value; }
        }
    }
}
