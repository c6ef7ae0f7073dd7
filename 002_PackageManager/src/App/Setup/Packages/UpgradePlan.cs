/*
 * Upgrade policy that decides, for each package, whether the bundle requests it Present or only
 * Cache. The decision depends on the container type, the package state, and whether any of the
 * package's features are requested. Features are also resolved one by one: a supported, requested
 * feature becomes Local and any other becomes Absent. Planning may proceed only when at least one
 * feature is supported, userable and requested.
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
    internal class UpgradePlan : PlanPolicyBase
    {
        public UpgradePlan()
            : base(EActionMode.Upgrade)
        {
        }

        public override RequestState ResolveRequestState(
            IEnumerable<ISubItem> features,
            IAvailablePackage package)
        {
            var containerType = package.ContainerType;
            var packageState = package.State;
            var packageId = package.Id;
            var requestedFeatures = features.Where(ft => ft.PackageType == package.Type)
                                            .Where(ft => ft.IsSupported)
                                            .Where(ft => ft.Requested);
            bool anyReq = requestedFeatures.Any();
            if (containerType == EContainerType.MSI)
            {
                // With requested features, a package that is Installed, NotInstalled or
                // ShouldUpgraded is requested Present, while a NewerInstalled package is only
                // cached; any other state throws.
                if (anyReq)
                {
                    if (packageState == EPackageState.Installed || packageState == EPackageState.NotInstalled ||
                        packageState == EPackageState.ShouldUpgraded)
                    return RequestState.Present;
                    else if (packageState == EPackageState.NewerInstalled) return RequestState.Cache;
                    else throw BuildStateException(packageId, anyReq, packageState);
                }
                else
                {
                    // Without requested features, the four known states all map to Cache, and any
                    // other state throws.
                    if (packageState == EPackageState.Installed || packageState == EPackageState.ShouldUpgraded)
                        return RequestState.Cache;
                    else if (packageState == EPackageState.NewerInstalled || packageState == EPackageState.NotInstalled)
                        return RequestState.Cache;
                    else throw BuildStateException(packageId, anyReq, packageState);
                }
            }
            else 
            {
                // Container types other than MSI and EXE throw before the state is looked at.
                if (containerType != EContainerType.EXE)
                    throw new Exception(StringTable.CachedText172());
                else
                {
                    if (anyReq)
                    {
                        if (packageState == EPackageState.Installed || packageState == EPackageState.NotInstalled ||
                            packageState == EPackageState.ShouldUpgraded)
                            return RequestState.Present;
                        else if (packageState == EPackageState.NewerInstalled) return RequestState.Cache;
                        else throw BuildStateException(packageId, anyReq, packageState);
                    }
                    else
                    {
                        // Unlike the MSI case, an EXE package with no requested features is cached
                        // in any state, so an unexpected state does not throw here.
                        return RequestState.Cache;
                    }
                }
            }
        }

        public override bool CanProceed(IEnumerable<ISubItem> features)
        {
            // Example: with two features, one requested but unsupported and one supported but not
            // userable, the result is false.
            return features.Where(ft => ft.IsSupported && ft.Userable && ft.Requested).Any();
        }

        public override FeatureState ResolveFeatureState(ISubItem subItem)
        {
            return subItem.IsSupported && subItem.Requested ? FeatureState.Local : FeatureState.Absent;
        }
    }
}
