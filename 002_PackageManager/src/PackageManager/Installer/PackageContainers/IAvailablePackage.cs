/*
 * Extends IPackage with Permanent, Vital, DisplayInternalUI and repairability flags, a detected
 * EPackageState, a newer-installed flag and a settable link to its IRelatedPackage.
 */
using Microsoft.Deployment.WindowsInstaller;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.PackageContainers
{
    public interface IAvailablePackage : IPackage
    {
        bool Permanent { get; }
        bool Vital { get; }
        void SetPackageState(bool state);

        bool DisplayInternalUI { get; }
        bool IsRepairable { get; }
        bool IsNewerInstalled { get; }
        IRelatedPackage ReleatedPackage { get; set; }

        EPackageState State { get; }
    }
}
