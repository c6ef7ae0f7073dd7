/*
 * Prism pub-sub event with a bool payload that reports changes in the scanning state.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class ScanningStateChangeEvent : PubSubEvent<bool> {
        public ScanningStateChangeEvent ( ) { }
    }
}
