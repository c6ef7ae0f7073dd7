/*
 * Prism pub-sub event carrying ProgressBarEventArgs, which names the background operation that is
 * running.
 */
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public class ProgressBarEvent : PubSubEvent<ProgressBarEventArgs> {
        public ProgressBarEvent ( ) { }
    }
}
