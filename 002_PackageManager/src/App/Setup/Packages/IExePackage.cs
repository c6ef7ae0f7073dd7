using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    /// <summary>
    /// An EXE package the bundle carries.
    /// </summary>
    internal interface IExePackage : IAvailablePackage
    {
    }
}
