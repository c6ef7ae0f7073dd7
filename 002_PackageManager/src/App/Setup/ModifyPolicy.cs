/*
 * Modify-mode counterpart of the install policy, and it gives the same answers through explicit
 * switch cases. A requested package is Present unless a newer version is installed, in which case
 * it is cached. A package that is not requested is cached, except an installed EXE package, which
 * stays Present. Unlisted states and container types other than MSI and EXE throw. Features and
 * the proceed check follow the supported and requested flags of the sub items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    internal class ModifyPolicy : PlanPolicyBase
    {
        public ModifyPolicy() : base(EActionMode.Modify)
        {
            
        }

        public override RequestState ResolveRequestState(IEnumerable<ISubItem> subItems, IAvailablePackage package)
        {
            var type = package.ContainerType;
            var state = package.State;
            var id = package.Id;
            // Computed as in the install policy: true if any supported sub item with the package's
            // type has Requested set. An empty list yields false and routes the package to the
            // not-requested branch.
            var requested = subItems.Where(i => i.PackageType == package.Type).Where(i => i.IsSupported).Any(i => i.Requested);

            if (type == EContainerType.MSI)
            {
                if (requested)
                {
                    switch (state)
                    {
                        case EPackageState.Installed:
                        case EPackageState.ShouldUpgraded:
                        case EPackageState.NotInstalled:
                        {
                            return RequestState.Present;
                        }
                        // A newer installed version is cached rather than made present, even when
                        // the user asked for the package.
                        case EPackageState.NewerInstalled:
                        {
                            return RequestState.Cache;
                        }
                    }

                    throw BuildStateException(id, requested, state);
                }

                // For MSI, every known state gives Cache when the package is not requested, so
                // this branch never keeps a package present.
                switch (state)
                {
                    case EPackageState.Installed:
                    case EPackageState.ShouldUpgraded:
                    case EPackageState.NewerInstalled:
                    case EPackageState.NotInstalled:
                    {
                        return RequestState.Cache;
                    }
                }

                throw BuildStateException(id, requested, state);
            }

            if (type != EContainerType.EXE)
            {
                throw new System.Exception(StringTable.CachedText172());
            }

            {
                if (requested)
                {
                    switch (state)
                    {
                        case EPackageState.Installed:
                        case EPackageState.ShouldUpgraded:
                        case EPackageState.NotInstalled:
                        {
                            return RequestState.Present;
                        }
                        case EPackageState.NewerInstalled:
                        {
                            return RequestState.Cache;
                        }
                    }

                    throw BuildStateException(id, requested, state);
                }
                
                // An installed EXE package that is not requested remains Present, and the other
                // three known states are only cached.
                switch (state)
                {
                    case EPackageState.Installed:
                    {
                        return RequestState.Present;
                    }
                    case EPackageState.ShouldUpgraded:
                    case EPackageState.NewerInstalled:
                    case EPackageState.NotInstalled:
                    {
                        return RequestState.Cache;
                    }
                }

                throw BuildStateException(id, requested, state);
            }
        }

        public override bool CanProceed(IEnumerable<ISubItem> subItems)
        {
            // Passes only when some sub item is supported, Userable and requested. With no sub
            // items it returns false.
            return subItems.Where(s => s.IsSupported && s.Userable && s.Requested).Any();
        }

        public override FeatureState ResolveFeatureState(ISubItem feature)
        {
            if (feature.IsSupported && feature.Requested)
            {
                return FeatureState.Local;
            }

            return FeatureState.Absent;
        }
    }
}
