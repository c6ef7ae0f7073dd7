/*
 * Prism pub-sub event for accent changes, with a byte array payload.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class AppAccentChangedEvent : PubSubEvent<byte[ ]> {
        public AppAccentChangedEvent ( ) { }
    }
}
