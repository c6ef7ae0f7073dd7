/*
 * Prism pub-sub event for connection changes; subscribers receive ConnectionStatusEventArgs with
 * its connected, multi-model and avoid-switching flags.
 */
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class ConnectionChangedEvent : PubSubEvent<ConnectionStatusEventArgs> {
        public ConnectionChangedEvent ( ) { }
    }

}
