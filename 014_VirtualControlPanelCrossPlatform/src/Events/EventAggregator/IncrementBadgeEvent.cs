/*
 * Prism pub-sub event with a bool payload for incrementing a badge.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class IncrementBadgeEvent : PubSubEvent<bool> {
        public IncrementBadgeEvent ( ) { }
    }
}
