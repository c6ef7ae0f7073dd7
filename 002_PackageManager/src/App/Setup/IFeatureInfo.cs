using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    /// <summary>
    /// Ties a Windows Installer feature to the package that holds it.
    /// </summary>
    internal interface IFeatureInfo
    {
        EFeature Feature();
        IPackage PackageInfo();
        void SetPackage(IPackage value);
        EPackage PackageType();
        string Key();
        /// <summary>
        /// True when the feature's EFeature member is marked Obsolete.
        /// </summary>
        bool IsObsolete();
        EArchitector Architecture();
    }
}
