/*
 * Builds a read-only summary of one package for a details view: its display name, available and
 * installed versions, and a state label. The properties are get-only, so every value is fixed in
 * the constructor and no change notification is ever raised. The display name comes from UIHelper,
 * and the state label from a local switch.
 */
using MahApps.Metro.IconPacks;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using System;

namespace PackageManager.GUI.Models
{
    class ViewDetailModel : FenleVik.CoreHelpers.UI.SynchronizeDispatcher
    {
        public string PackageDisplayName { get; }

        public string AvailableVersion { get; }

        public string InstalledVersion { get; }

        public string DisplayState { get; }

        //Display States
        private const string InstalledDisplayState = "Installed";
        private const string NotInstalledDisplayState = "Not Installed";
        private const string NewerInstalledDisplayState = "Newer Version Installed";
        private const string ShouldUpgradedDisplayState = "Should be Upgraded"; 

        /// <summary>
        /// For the Installed state, the installed version is replaced by the available one, so the
        /// installedVersion argument is kept only for the other states. For example, Installed with
        /// newVersion v and no installedVersion shows v as both versions.
        /// </summary>
        public ViewDetailModel(EPackage packageType, EPackageState state, string newVersion, string installedVersion = null)
        {
            PackageDisplayName = GetPackageDisplayName(packageType);
            InstalledVersion = installedVersion;
            AvailableVersion = newVersion;
            DisplayState = GetDisplayState(state);
            if (state == EPackageState.Installed)
            {
                InstalledVersion = AvailableVersion;
            }
        }

        /// <summary>
        /// Maps the four known package states to labels; any other value gives null.
        /// </summary>
        private string GetDisplayState(EPackageState state)
        {
            switch(state)
            {
                case EPackageState.Installed:
                    {
                        return InstalledDisplayState;
                    }
                case EPackageState.NotInstalled:
                    {
                        return NotInstalledDisplayState;
                    }
                case EPackageState.NewerInstalled:
                    {
                        return NewerInstalledDisplayState;
                    }
                case EPackageState.ShouldUpgraded:
                    {
                        return ShouldUpgradedDisplayState;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Delegates to the shared helper so the details view uses the same package names as the
        /// rest of the interface.
        /// </summary>
        private string GetPackageDisplayName(EPackage packageType)
        {
            return Helpers.UIHelper.GetPackageDisplayName(packageType);
        }
    }
}
