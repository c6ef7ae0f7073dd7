/*
 * Prism pub-sub event with a bool payload that signals shutdown.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class ShutDownEvent : PubSubEvent<bool> {
        public ShutDownEvent ( ) { }
    }
}
