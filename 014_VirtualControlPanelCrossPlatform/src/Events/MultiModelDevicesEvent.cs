/*
 * Event data carrying a sequence of device models for multi-model handling; the sequence reference
 * is stored as passed, not copied.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;

namespace VirtualControlPanel.CrossPlatform.Events {

    public class MultiModelDevicesEvent : EventArgs {
        public IEnumerable<IDevicePropModel> Devices { get; private set; }

        public MultiModelDevicesEvent ( IEnumerable<IDevicePropModel> Devices ) => this.Devices = Devices;
    }
}
