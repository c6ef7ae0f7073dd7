using System;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about a bootstrapper application begin installation event with consideration installation option.
    /// </summary>
    public class InstallationBeginEventArgs: EventArgs
    {
        /// <summary>
        /// Readonly, so every handler sees the same action mode for the lifetime of the event.
        /// </summary>
        private readonly EActionMode mode;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.InstallationBeginEventArgs"/> class.
        /// </summary>
        /// <param name="mode">The action mode.</param>
        internal InstallationBeginEventArgs(EActionMode mode)
        {
            // Only internal code can create this event, so outside listeners receive it but cannot
            // raise it.
            this.mode = mode;
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// The action mode.
        /// </summary>
        public EActionMode Mode { get { return this.mode; } }
        #endregion
    }
}
