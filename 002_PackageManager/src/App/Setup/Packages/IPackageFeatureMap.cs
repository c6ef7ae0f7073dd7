/*
 * An available package that also maps EFeature values to their IFeatureInstallState entries.
 */
using App.Setup;
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;
using System.Collections.Generic;

namespace App.Setup.Packages
{
    internal interface IPackageFeatureMap : IAvailablePackage, IPackage
    {
        IDictionary<EFeature, IFeatureInstallState> FeatureMap();
    }
}
