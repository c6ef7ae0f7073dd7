/*
 * Prism pub-sub event with a bool payload for removing the main connection from multi-model mode.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class RemoveMainConnectionFromMultiModelEvent : PubSubEvent<bool> {
        public RemoveMainConnectionFromMultiModelEvent ( ) { }
    }
}
