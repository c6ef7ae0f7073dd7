/*
 * Prism pub-sub event with a bool payload for clearing a badge.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class ClearBadgeEvent : PubSubEvent<bool> {
        public ClearBadgeEvent ( ) { }
    }
}
