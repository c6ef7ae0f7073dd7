/*
 * A List<T> that calls registered change handlers after each Add made through this type. Add hides
 * List<T>.Add with new rather than overriding it, so adds through a List<T> or IList<T> reference,
 * and AddRange, Insert or Remove calls, raise no notification.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace App.Curves
{
    internal class NotifyingList<T> : List<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler _onChange;

        /// <summary>
        /// The AddChangedHandler
        /// </summary>
        /// <param name="onChange">The <see cref="EventHandler"/></param>
        public void AddChangedHandler(EventHandler onChange)
        {
            EventHandler handler;
            EventHandler handler2 = _onChange;
            do
            {
                handler = handler2;
                EventHandler value = (EventHandler)Delegate.Combine(handler, onChange);
                // The compare-exchange retry keeps concurrent registrations from overwriting each
                // other: if the field changed since it was read, the loop combines again with the
                // newer list.
                handler2 = Interlocked.CompareExchange(ref _onChange, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RemoveChangedHandler
        /// </summary>
        /// <param name="onChange">The <see cref="EventHandler"/></param>
        public void RemoveChangedHandler(EventHandler onChange)
        {
            EventHandler handler;
            EventHandler handler2 = _onChange;
            do
            {
                handler = handler2;
                EventHandler value = (EventHandler)Delegate.Remove(handler, onChange);
                handler2 = Interlocked.CompareExchange(ref _onChange, value, handler);
            }
            while ((object)handler2 != handler);
        }


        /// <summary>
        /// The Add
        /// </summary>
        /// <param name="value">The <typeparamref name="T"/></param>
        new public void Add(T value)
        {
            base.Add(value);
            if (_onChange != null)
            {
                // Handlers get the list as sender and null event args, so they must not read the
                // second argument.
                _onChange(this, null);
            }
        }
    }
}
