/*
 * Prism pub-sub event whose payload is the EView to display.
 */
using Prism.Events;
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
	public class DisplayViewEvent : PubSubEvent<EView> {
		public DisplayViewEvent ( ) { }
	}
}
