using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    /// <summary>
    /// An MSI product found installed on the machine.
    /// </summary>
    internal interface IMsiPackageRelated : IRelatedPackage
    {
    }

    /// <summary>
    /// An EXE found installed on the machine.
    /// </summary>
    internal interface IExePackageRelated : IRelatedPackage
    {
    }
}
