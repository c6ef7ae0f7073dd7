/*
 * Prism pub-sub event with a bool payload for canceling a reconnect.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class CancelReconnectEvent : PubSubEvent<bool> {
        public CancelReconnectEvent ( ) { }
    }
}
