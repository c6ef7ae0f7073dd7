/*
 * Prism pub-sub event with a bool payload that signals the GUI has rendered.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class GUIRenderedEvent : PubSubEvent<bool> {
        public GUIRenderedEvent ( ) { }
    }
}
