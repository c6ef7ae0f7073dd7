/*
 * Adds install facts to IPackage: installed and newer flags, and an InstalledVersion beside
 * Version. SetBundlePackage takes the available-package dictionary.
 */
using Microsoft.Deployment.WindowsInstaller;
using PackageManager.Installer.Enums;
using System;
using System.Collections.Generic;

namespace PackageManager.Installer.PackageContainers
{
    public interface IRelatedPackage : IPackage
    {
        bool IsInstalled{ get; }
        bool IsNewer { get; }
        void SetBundlePackage(IDictionary<EPackage, IAvailablePackage> availablePackages);
        Version InstalledVersion { get; }

    }
}
