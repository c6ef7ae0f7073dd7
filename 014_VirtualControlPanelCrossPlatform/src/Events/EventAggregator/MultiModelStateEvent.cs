/*
 * Prism pub-sub event with a bool payload for the multi-model state.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class MultiModelStateEvent : PubSubEvent<bool> {
        public MultiModelStateEvent ( ) { }
    }
}
