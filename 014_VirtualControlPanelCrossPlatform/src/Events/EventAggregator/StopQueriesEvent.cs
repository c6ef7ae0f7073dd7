/*
 * Prism pub-sub event with a bool payload that stops queries.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class StopQueriesEvent : PubSubEvent<bool> {
        public StopQueriesEvent ( ) { }
    }
}
