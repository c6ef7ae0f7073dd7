/*
 * Event data reporting the end of a reconnect: the device access manager, the device properties,
 * and a success flag.
 */
using System;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess;

namespace VirtualControlPanel.CrossPlatform.Events {
	public class ReconnectCompleteEventArgs : EventArgs {
		public IDeviceAccess Manager { get; private set; }

		public bool Succeeded { get; private set; } = false;

		public IDevicePropModel DeviceProperties { get; private set; }

		public ReconnectCompleteEventArgs ( IDeviceAccess manager, IDevicePropModel deviceProperties ) {
			Manager = manager;
			// Success depends only on the manager: a null manager means the reconnect failed, and
			// any other value means it succeeded.
			Succeeded = Manager != null;

			DeviceProperties = deviceProperties;
		}
	}

}
