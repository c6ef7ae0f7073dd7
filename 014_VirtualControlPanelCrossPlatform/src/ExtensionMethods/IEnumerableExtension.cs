/*
 * Adds ForEach extension methods that call an action on each item in order. The Collection<T>
 * overload is the better match for Collection<T> and its subclasses, and the IEnumerable<T>
 * overload handles other sequences. An empty sequence calls nothing, and a null action throws only
 * once there is an item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VirtualControlPanel.CrossPlatform.ExtensionMethods {
    public static class IEnumerableExtension {

        public static void ForEach<T>( this IEnumerable<T> enumeration, Action<T> action ) {
            foreach ( T item in enumeration )
                action.Invoke( item );
        }

        public static void ForEach<T>( this Collection<T> enumeration, Action<T> action ) {
            foreach ( T item in enumeration )
                action.Invoke( item );
        }

    }
}
