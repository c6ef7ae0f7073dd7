/*
 * Event data listing the devices that passed a test; its list has a public setter, so handlers can
 * replace it.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;

namespace VirtualControlPanel.CrossPlatform.Events {

    public class TestCompleteEventArgs : EventArgs {

        public IEnumerable<IDevicePropModel> DevicesPassedTest { get; set; }

        public TestCompleteEventArgs ( IEnumerable<IDevicePropModel> passTests ) => DevicesPassedTest = passTests;
    }
}
