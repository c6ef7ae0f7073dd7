/*
 * MSI package descriptor that also carries the package's features, stored as the sequence passed
 * in.
 */
using System.Collections.Generic;
using PackageManager.Installer.Enums;

namespace App.Setup.Packages
{
    internal class MsiPackage : ContainerPackageBase
    {
        public MsiPackage(EPackage package, IEnumerable<EFeature> features) : base(package, EContainerType.MSI)
        {
            Features = features;
        }

        public IEnumerable<EFeature> Features { get; }
    }
}
