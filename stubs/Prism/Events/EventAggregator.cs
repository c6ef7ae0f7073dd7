// Stand-in for Prism.Events (Prism.Core): hands out one instance of each event type.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        /// <summary>
        /// Any new()-able type is accepted, where Prism requires an EventBase.
        /// </summary>
        public TEventType GetEvent<TEventType>() where TEventType : new()
        {
            lock (events)
            {
                object existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}
