using System;
using System.Collections.Generic;
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    /// <summary>
    /// Base for packages found on the machine, compared against bundle packages to work out their
    /// state.
    /// </summary>
    internal abstract class RelatedPackageBase : PackageBase, IRelatedPackage, IPackage
    {
        public RelatedPackageBase(EContainerType containerType)
            : base(containerType)
        {
        }

        private IAvailablePackage m_BundlePackage;

        /// <summary>
        /// The version read from the machine is this package's own Version.
        /// </summary>
        public Version InstalledVersion => Version;

        public bool IsInstalled => Version != null;

        public bool IsNewer => IsInstalled && m_BundlePackage?.Version != null && Version > m_BundlePackage.Version;

        /// <summary>
        /// Keeps the bundle's package of the same type, against which IsNewer compares.
        /// </summary>
        public void SetBundlePackage(IDictionary<EPackage, IAvailablePackage> availablePackages)
        {
            availablePackages.TryGetValue(Type, out m_BundlePackage);
        }
    }
}
