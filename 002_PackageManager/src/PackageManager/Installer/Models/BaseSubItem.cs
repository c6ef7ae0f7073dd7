/*
 * Base model for a package sub-item: identity and capability flags are fixed at construction,
 * while the requested state and the dependency list can change. A sub-item starts requested when
 * it is already installed or has related items. Every Requested assignment raises the
 * state-changed event with the new value, even when the value is unchanged. User requests passed
 * to FireOnUserRequestSubItemStateEvent are re-raised as system requests on the public
 * SystemRequestSubItemStateEvent, and Requested itself is left untouched.
 */
using System.Collections.Generic;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Models
{
    public abstract class BaseSubItem : ISubItem
    {
        /// <summary>
        /// Public event raised by FireSystemRequestSubItemStateEvent with this sub-item as sender;
        /// it uses default accessors instead of the lock that guards the state-changed event.
        /// </summary>
        public event SystemRequestSubItemStateEventHandler SystemRequestSubItemStateEvent;
        private SubItemStateChangedEventHandler subItemStateChangedEvent;

        private readonly string id;
        private readonly string refPackageId;
        private readonly bool hasRelated;
        private readonly bool installed;
        private bool requested;
        private readonly bool userable;
        private readonly bool isSupported;
        private readonly EPackage packageType;
        private IEnumerable<ISubItem> dependencies;
        /// <summary>
        /// Serializes subscribing to and unsubscribing from the explicit SubItemStateChangedEvent;
        /// OnSubItemStateChangeEvent reads the delegate without taking it.
        /// </summary>
        private object lockobj = new object();

        /// <summary>
        /// Subitem constructor
        /// </summary>
        /// <param name="userable">Indicates weather user can change subitem state or not. True - can, false - can't</param>
        /// <param name="initialState">Package fresh install flag</param>
        public BaseSubItem(string id, string refPackageId, bool userable, bool isSupported, bool initialState, bool hasRelated, EPackage packageType)
        {
            // Starts as an empty list, so Dependencies is non-null until a caller assigns another
            // sequence.
            this.Dependencies = new List<ISubItem>();
            this.id = id;
            this.refPackageId = refPackageId;
            this.userable = userable;
            this.installed = initialState;
            this.hasRelated = hasRelated;
            this.isSupported = isSupported;
            // Example: installed false and hasRelated true gives Requested true, while both false
            // gives false. This goes through the setter, but no subscriber can exist yet, so the
            // base OnSubItemStateChangeEvent raises nothing.
            this.Requested = this.Installed == true || this.HasRelated == true ? true : false;
            this.packageType = packageType;
        }

        /// <summary>
        /// Id value.
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// RefPackageId value.
        /// </summary>
        public string RefPackageId
        {
            get
            {
                return this.refPackageId;
            }
        }
        /// <summary>
        /// HasRelated value.
        /// </summary>
        public bool HasRelated
        {
            get
            {
                return this.hasRelated;
            }
        }

        /// <summary>
        /// Installed value.
        /// </summary>
        public bool Installed
        {
            get
            {
                return this.installed;
            }
        }

        /// <summary>
        /// Requested value.
        /// </summary>
        public bool Requested
        {
            get
            {
                return this.requested;
            }

            // Raises SubItemStateChanged on every assignment, including one that repeats the
            // current value; subscribers receive the new value in the arguments.
            set
            {
                this.requested = value;
                this.OnSubItemStateChangeEvent(new SubItemStateChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Userable value.
        /// </summary>
        public bool Userable
        {
            get
            {
                return this.userable;
            }
        }

        /// <summary>
        /// IsSupported value.
        /// </summary>
        public bool IsSupported
        {
            get
            {
                return this.isSupported;
            }
        }

        /// <summary>
        /// PackageType value.
        /// </summary>
        public EPackage PackageType
        {
            get
            {
                return this.packageType;
            }
        }

        /// <summary>
        /// Dependencies value.
        /// </summary>
        public IEnumerable<ISubItem> Dependencies
        {
            get
            {
                return this.dependencies;
            }

            // Replaces the whole sequence by reference, which discards the empty list created in
            // the constructor.
            set
            {
                this.dependencies = value;
            }
        }

        protected virtual void FireSystemRequestSubItemStateEvent(SystemRequestSubItemStateEventArgs e)
        {
            if (this.SystemRequestSubItemStateEvent != null)
            {
                this.SystemRequestSubItemStateEvent(this, e);
            }
        }

        event SubItemStateChangedEventHandler ISubItem.SubItemStateChangedEvent
        {
            add
            {
                lock (this.lockobj)
                {
                    this.subItemStateChangedEvent += value;
                }
            }

            remove
            {
                lock (this.lockobj)
                {
                    this.subItemStateChangedEvent -= value;
                }
            }
        }

        protected virtual void OnSubItemStateChangeEvent(SubItemStateChangedEventArgs e)
        {
            if (this.subItemStateChangedEvent != null)
            {
                this.subItemStateChangedEvent(e);
            }
        }

        /// <summary>
        /// Copies only e.Requested into new system-request arguments; this method does not change
        /// the requested field itself.
        /// </summary>
        public void FireOnUserRequestSubItemStateEvent(UserRequestSubItemStateEventArgs e)
        {
            this.FireSystemRequestSubItemStateEvent(new SystemRequestSubItemStateEventArgs(e.Requested));
        }
    }
}
