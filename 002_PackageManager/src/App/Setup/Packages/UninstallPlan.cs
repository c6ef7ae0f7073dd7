/*
 * Uninstall policy that maps a package's container type and state to a bundle request state.
 * Requested features do not affect the result; they are only checked so the exception for an
 * unexpected state can include that information. Every feature resolves to Absent, and planning is
 * always allowed to continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    internal class UninstallPlan : PlanPolicyBase
    {
        public UninstallPlan()
            : base(EActionMode.Uninstall)
        {
        }

        public override RequestState ResolveRequestState(
            IEnumerable<ISubItem> features,
            IAvailablePackage package)
        {
            var containerType = package.ContainerType;
            var packageState = package.State;
            var packageId = package.Id;
            // Keeps the features of this package's type that are supported and requested; only
            // whether any exist is used.
            var requestedFeatures = features.Where(ft => ft.PackageType == package.Type)
                                            .Where(ft => ft.IsSupported)
                                            .Where(ft => ft.Requested);
            bool anyReq = requestedFeatures.Any();
            if (containerType == EContainerType.MSI)
            {
                // Installed, ShouldUpgraded and NewerInstalled map to Absent, and NotInstalled
                // maps to None; any other state value reaches the throw below.
                switch (packageState)
                {
                    case EPackageState.Installed:
                    case EPackageState.ShouldUpgraded:
                    case EPackageState.NewerInstalled:
                        return RequestState.Absent;
                    default:
                        if (packageState == EPackageState.NotInstalled)
                            return RequestState.None;
                        break;
                }
                throw BuildStateException(packageId, anyReq, packageState);
            }
            else
            {
                // Only MSI and EXE containers are handled; any other container throws before the
                // state is examined.
                if (containerType != EContainerType.EXE)
                    throw new Exception(StringTable.CachedText172());
                // For EXE containers the same three states map to Present instead of Absent, and
                // NotInstalled again maps to None.
                switch (packageState)
                {
                    case EPackageState.Installed:
                    case EPackageState.ShouldUpgraded:
                    case EPackageState.NewerInstalled:
                        return RequestState.Present;
                    default:
                        if (packageState == EPackageState.NotInstalled)
                            return RequestState.None;
                        break;
                }
                throw BuildStateException(packageId, anyReq, packageState);
            }
        }

        public override bool CanProceed(IEnumerable<ISubItem> features)
        {
            return true;
        }

        public override FeatureState ResolveFeatureState(ISubItem subItem)
        {
            // It's irelevant, we are uninstalling features.
            return FeatureState.Absent;
        }
    }
}
