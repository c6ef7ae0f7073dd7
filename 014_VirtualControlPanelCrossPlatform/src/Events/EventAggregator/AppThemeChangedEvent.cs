/*
 * Prism pub-sub event for theme changes, with a byte array payload.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class AppThemeChangedEvent : PubSubEvent<byte[ ]> {
        public AppThemeChangedEvent ( ) { }
    }

}
