/*
 * Prism pub-sub event with a bool payload that asks for queries to stop.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class AskStopQueriesEvent : PubSubEvent<bool> {
        public AskStopQueriesEvent ( ) { }
    }
}
