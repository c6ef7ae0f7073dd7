/*
 * Models one installable item as a container of sub-items with an item type and an installed state
 * that starts as NotInstalled. Requested is not stored; it is computed from the userable
 * sub-items, and assigning it only raises the state-changed event. There are two notification
 * paths: ItemStateChangedEvent subscribers receive state-changed arguments, and handlers added
 * through AddItemEventHandler receive a StateHolder built from a user request.
 */
using System.Collections.Generic;
using System.Linq;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Models;

namespace App.Setup
{
    internal class InstallItem : IItem
    {
        private EItem itemType;
        private readonly List<ISubItem> subItems;
        private EItemInstalledState itemInstalledState;
        private ItemEventHandler itemEventHandler;
        private ItemStateChangedEventHandler itemStateChangedEvent;
        /// <summary>
        /// Guards only subscribing to and unsubscribing from itemStateChangedEvent;
        /// OnItemStateChanged reads the field without taking this lock.
        /// </summary>
        private object lockobj = new object();

        public InstallItem(EItem itemtype)
        {
            this.subItems = new List<ISubItem>();
            this.ItemType = itemtype;
            this.ItemInstalledState = EItemInstalledState.NotInstalled;
        }

        /// <summary>
        /// Specifies item type
        /// </summary>
        public EItem ItemType
        {
            get
            {
                return this.itemType;
            }

            set
            {
                this.itemType = value;
            }
        }

        /// <summary>
        /// Requested value.
        /// </summary>
        public bool Requested
        {
            // Example: sub-item A is userable but not requested, and B is requested but not
            // userable, so the result is false; with no sub-items, Any also yields false.
            get
            {
                // True if at least one userable sub-item is requested.
                return this.SubItems.Where(it => it.Userable).Any(it => it.Requested);
            }

            // Stores nothing, so the getter keeps deriving its value from the sub-items; the
            // assigned value only reaches ItemStateChanged subscribers.
            set
            {
                this.OnItemStateChanged(new ItemStateChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Return list of sub-items; 
        /// </summary>
        public IEnumerable<ISubItem> SubItems
        {
            get
            {
                return this.subItems;
            }
        }

        /// <summary>
        /// Specifies installed state of item
        /// </summary>
        public EItemInstalledState ItemInstalledState
        {
            get
            {
                return this.itemInstalledState;
            }

            set
            {
                this.itemInstalledState = value;
            }
        }

        public void AddSubItem(ISubItem subItem)
        {
            this.subItems.Add(subItem);
        }

        /// <summary>
        /// Handlers collected here are called with this item as sender when
        /// FireOnUserRequestedItemStateEvent runs; removing a handler that was never added leaves
        /// the delegate unchanged.
        /// </summary>
        public void AddItemEventHandler(ItemEventHandler handler)
        {
            this.itemEventHandler += handler;
        }

        public void RemoveItemEventHandler(ItemEventHandler handler)
        {
            this.itemEventHandler -= handler;
        }

        private void FireSystemRequestItemStateEvent(StateHolder e)
        {
            if (this.itemEventHandler != null)
            {
                this.itemEventHandler(this, e);
            }
        }

        event ItemStateChangedEventHandler IItem.ItemStateChangedEvent
        {
            add
            {
                lock (this.lockobj)
                {
                    this.itemStateChangedEvent += value;
                }
            }

            remove
            {
                lock (this.lockobj)
                {
                    this.itemStateChangedEvent -= value;
                }
            }
        }

        protected virtual void OnItemStateChanged(ItemStateChangedEventArgs e)
        {
            if (this.itemStateChangedEvent != null)
            {
                this.itemStateChangedEvent(e);
            }
        }

        /// <summary>
        /// Turns a user request into a StateHolder that carries only RequestedState and passes it
        /// to the item event handlers; with none registered, nothing happens.
        /// </summary>
        public void FireOnUserRequestedItemStateEvent(UserRequestItemStateEventArgs e)
        {
            this.FireSystemRequestItemStateEvent(new StateHolder(e.RequestedState));
        }
    }
}
