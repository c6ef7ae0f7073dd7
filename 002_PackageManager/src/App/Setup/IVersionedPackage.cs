/*
 * Carries a Version and fills itself from the available-package dictionary through LoadAvailable,
 * keyed by EPackage.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;
using System;
using System.Collections.Generic;

namespace App.Setup
{
    internal interface IVersionedPackage
    {
        void LoadAvailable(IDictionary<EPackage, IAvailablePackage> availablePackages);
        Version Version { get; }
    }
}
