/*
 * Prism pub-sub event whose payload is the device properties used to open the main connection.
 */
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
	public class OpenMainConnectionEvent : PubSubEvent<IDevicePropModel> {
		public OpenMainConnectionEvent ( ) { }
	}

}
