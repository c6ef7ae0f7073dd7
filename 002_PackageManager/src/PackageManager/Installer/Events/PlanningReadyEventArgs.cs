using System;
using System.Collections.Generic;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application planning ready event.
    /// </summary>
    public class PlanningReadyEventArgs: EventArgs
    {
        /// <summary>
        /// May be a deferred sequence, in which case every enumeration by a handler evaluates it
        /// again.
        /// </summary>
        private System.Collections.Generic.IEnumerable<PackageManager.Installer.Models.IItem> items;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.PlanningReadyEventArgs"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        internal PlanningReadyEventArgs(IEnumerable<Models.IItem> items)
        {
            // A null sequence is stored as given and exposed unchanged by Items.
            this.Items = items;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// The items.
        /// </summary>
        public IEnumerable<Models.IItem> Items { get { return this.items; } private set { this.items = value; } }

        #endregion
    }
}
