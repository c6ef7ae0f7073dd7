/*
 * Prism pub-sub event with a bool payload for the visibility of dynamic tabs.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
	public class DynamicTabsVisibilityEvent : PubSubEvent<bool> {
		public DynamicTabsVisibilityEvent ( ) { }
	}
}
