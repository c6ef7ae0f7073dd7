/*
 * Event data listing devices to add to the device table; each entry is a tuple of device
 * properties, a string and an int.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Events {

    public class AddTableDeviceEvent : EventArgs {
        public IEnumerable<Tuple<IDeviceProp, string, int>> Devices { get; private set; }

        public AddTableDeviceEvent ( IEnumerable<Tuple<IDeviceProp, string, int>> Devices ) => this.Devices = Devices;
        /// <summary>
        /// The single-device form wraps the tuple in a one-element list, so Devices is a sequence
        /// in either case.
        /// </summary>
        public AddTableDeviceEvent ( Tuple<IDeviceProp, string, int> Device ) => Devices = new List<Tuple<IDeviceProp, string, int>>( ) { Device };
    }
}
