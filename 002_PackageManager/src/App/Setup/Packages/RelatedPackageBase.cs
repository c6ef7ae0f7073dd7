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
    }
}
