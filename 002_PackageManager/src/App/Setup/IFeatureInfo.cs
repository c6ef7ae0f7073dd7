using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    /// <summary>
    /// Ties a Windows Installer feature to the package that holds it.
    /// </summary>
    internal interface IFeatureInfo
    {
        EFeature Feature { get; set; }
        IPackage PackageInfo { get; set; }
        EPackage PackageType { get; set; }
        string Key { get; set; }
        /// <summary>
        /// Inactive features are skipped during planning.
        /// </summary>
        bool IsActive { get; }
        EArchitector Architecture { get; }
    }
}
