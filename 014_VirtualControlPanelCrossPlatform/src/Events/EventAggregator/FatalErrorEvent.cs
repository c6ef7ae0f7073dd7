/*
 * Prism pub-sub event carrying a fatal error message string.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class FatalErrorEvent : PubSubEvent<string> {
        public FatalErrorEvent ( ) { }
    }
}
