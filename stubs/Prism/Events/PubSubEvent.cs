// Stand-in for Prism.Events (Prism.Core): an event with a payload. As in Prism, a subscription
// holds its handler's target weakly, so a subscriber that never unsubscribes can still be
// collected; handlers run on the publishing thread.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prism.Events
{
    public class PubSubEvent<TPayload>
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>
        /// This returns nothing in this stub, whereas Prism's Subscribe returns a
        /// SubscriptionToken.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var subscription = new Subscription(action);
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions)
            {
                // Every matching subscription is removed here, along with any whose target has
                // been collected; Prism removes only the first subscription whose action equals
                // the one passed.
                subscriptions.RemoveAll(s => s.Matches(subscriber) || !s.IsAlive);
            }
        }

        public void Publish(TPayload payload)
        {
            var handlers = new List<Action<TPayload>>();
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.IsAlive);
                foreach (Subscription subscription in subscriptions)
                {
                    Action<TPayload> handler = subscription.GetHandler();
                    if (handler != null)
                    {
                        handlers.Add(handler);
                    }
                }
            }
            foreach (Action<TPayload> handler in handlers)
            {
                handler(payload);
            }
        }

        private sealed class Subscription
        {
            private readonly WeakReference target;
            private readonly MethodInfo method;

            public Subscription(Action<TPayload> action)
            {
                target = action.Target == null ? null : new WeakReference(action.Target);
                method = action.Method;
            }

            public bool IsAlive => target == null || target.IsAlive;

            public bool Matches(Action<TPayload> action)
            {
                return action != null && method == action.Method && (target == null ? action.Target == null : ReferenceEquals(target.Target, action.Target));
            }

            public Action<TPayload> GetHandler()
            {
                if (target == null)
                {
                    return (Action<TPayload>)method.CreateDelegate(typeof(Action<TPayload>));
                }
                object instance = target.Target;
                return instance == null ? null : (Action<TPayload>)method.CreateDelegate(typeof(Action<TPayload>), instance);
            }
        }
    }
}
