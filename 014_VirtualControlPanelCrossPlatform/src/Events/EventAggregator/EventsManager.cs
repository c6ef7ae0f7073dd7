/*
 * Holds one process-wide Prism event aggregator. The Instance getter takes a lock, creates the
 * manager and its aggregator on first access, and then returns that same object to every caller,
 * so all publishers and subscribers that use Instance.eventHanlder share one aggregator.
 */
using Prism.Events;

namespace VirtualControlPanel.CrossPlatform.Events.EventAggregator {
    public sealed class EventsManager {
        private EventsManager ( ) { }

        public IEventAggregator eventHanlder;

        static EventsManager instance = null;

        private static readonly object LockObj = new object ( );

        public static EventsManager Instance {
            get {

                lock ( LockObj ) {
                    if ( instance == null )
                        instance = new EventsManager ( ) { eventHanlder = new Prism.Events.EventAggregator ( ) };
                }
                return instance;
            }
        }
    }
}
