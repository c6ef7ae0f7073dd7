using System;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Events
{
    /// <summary>
    /// An <see cref="T:System.EventArgs"/> class that
    /// provides information about bootstrapper application installation option changed event.
    /// </summary>
    public class InstallationOptionChangedEventArgs: System.EventArgs
    {
        /// <summary>
        /// Carries the newly selected installation option only; the previous option is not
        /// included.
        /// </summary>
        private Enums.EInstallationOption option;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:PackageManager.Installer.Events.InstallationOptionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="option">The installation option.</param>
        internal InstallationOptionChangedEventArgs(EInstallationOption option)
        {
            // The private setter means the option cannot be changed after the event is created.
            this.Option = option;
        }
        #endregion

        #region " Instance Properties "

        /// <summary>
        /// The installation option.
        /// </summary>
        public Enums.EInstallationOption Option { get { return this.option; } private set { this.option = value; } }

        #endregion
    }
}
