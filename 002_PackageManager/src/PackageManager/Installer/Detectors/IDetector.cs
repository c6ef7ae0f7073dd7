/*
 * Reports what detection found: the EPackageState of each package and family, the available
 * packages and installed obsolete ones keyed by EPackage, whether shortcuts are present, and the
 * bundle-level state and versions. Shortcut presence is offered both as methods and as properties.
 */
using PackageManager.Installer.Models;
using PackageManager.Installer.Enums;
using System.Collections.Generic;
using PackageManager.Installer.PackageContainers;
using System;

using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.Installer.Detectors
{
    public interface IDetector : IConstant
    {
        bool IsIVISharedComponentInstalled();
        bool IsWinpcapInstalled();
        bool HasOldUSBVersionInstalled();
        int UpgradePackagesCount();
        EPackageState GetFamilyState(EPackage package);

        IDictionary<EPackage, IAvailablePackage> AvailablePackagesDict
        {
            get;
        }
        IDictionary<EPackage, IRelatedPackage> InstalledObsoletePackagesDict
        {
            get;
        }
        EPackageState GetPackageState(EPackage packageType);

        bool IsDesktopShortcutInstalled();
        bool IsProgramMenuShortcutInstalled();
        #region accessors
        bool BundleInstalled
        {
            get;
        }
        /// <summary>
        /// Pairs with CurrentBundleVersion below. State, IsUpgrade and IsDowngrade are the other
        /// bundle-level results.
        /// </summary>
        Version InstalledBundleVersion
        {
            get;
        }
        Version CurrentBundleVersion
        {
            get;
        }

        bool DesktopShortcutInstalled
        {
            get;
        }
        bool ProgramMenuShortcutInstalled
        {
            get;
        }
        EState State
        {
            get;
        }
        #endregion
        bool IsUpgrade();
        bool IsDowngrade();
    }
}
