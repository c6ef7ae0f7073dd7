/*
 * Prism pub-sub event with a bool payload that stops scanning.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class StopScanningEvent : PubSubEvent<bool> {
        public StopScanningEvent ( ) { }
    }
}
