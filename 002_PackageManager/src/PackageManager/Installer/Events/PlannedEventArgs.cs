using System;
using System.Collections.Generic;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application planning event.
    /// </summary>
    public class PlannedEventArgs
    {
        /// <summary>
        /// Readonly, so every handler sees the same planning outcome.
        /// </summary>
        private readonly bool success;
        /// <summary>
        /// The action mode that the planning was done for, exposed unchanged by Action.
        /// </summary>
        private readonly Enums.EActionMode mode;
        /// <summary>
        /// Null when the caller leaves out the optional argument, for example on a failed plan, so
        /// handlers must check before reading it.
        /// </summary>
        private readonly IDictionary<Enums.EPackage, PackageContainers.IPlannedPackage> plannedPackages;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.PlannedEventArgs"/> class.
        /// </summary>
        /// <param name="success">if set to <c>true</c> the planning was successful, false otherwise.</param>
        /// <param name="mode">The mode.</param>
        /// <param name="plannedPackages">The planned packages.</param>
        internal PlannedEventArgs(bool success,Enums.EActionMode mode, IDictionary<Enums.EPackage, PackageContainers.IPlannedPackage> plannedPackages = null)
        {
            // Success is passed in by the caller and is not checked against the planned packages;
            // a successful plan may still carry a null dictionary.
            this.success = success;
            this.mode = mode;
            // The dictionary is kept by reference, so changes the caller makes later show through
            // PlannedPackages.
            this.plannedPackages = plannedPackages;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// if set to <c>true</c> the planning was successful, false otherwise.
        /// </summary>
        public bool Succeeded { get { return this.success; } }

        /// <summary>
        /// Gets the action.
        /// </summary>
        public Enums.EActionMode Action { get { return this.mode; } }

        /// <summary>
        /// Gets the planned packages.
        /// </summary>
        public IDictionary<Enums.EPackage, PackageContainers.IPlannedPackage> PlannedPackages { get { return this.plannedPackages; } }

        #endregion
    }
}
