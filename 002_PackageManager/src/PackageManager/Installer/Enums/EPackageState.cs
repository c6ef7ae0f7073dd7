/*
 * Detected state of one package, returned by IDetector.GetPackageState and GetFamilyState.
 */
using PackageManager.Installer.PackageContainers;

namespace PackageManager.Installer.Enums
{
    public enum EPackageState
    {
        Installed,
        NotInstalled,
        ShouldUpgraded,
        NewerInstalled,
        NotAvailable,
    }
}
