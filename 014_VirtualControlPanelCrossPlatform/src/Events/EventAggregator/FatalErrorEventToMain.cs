/*
 * Prism pub-sub event carrying a fatal error message string, a separate channel from
 * FatalErrorEvent.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class FatalErrorEventToMain : PubSubEvent<string> {
        public FatalErrorEventToMain ( ) { }
    }

}
