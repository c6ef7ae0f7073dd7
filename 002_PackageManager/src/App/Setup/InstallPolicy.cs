/*
 * Decides, for the install action, what each package and feature does during planning.
 * ResolveRequestState first works out whether any supported sub item of the package's type is
 * requested. It then maps the container type (MSI or EXE), that flag and the detected package
 * state to Present or Cache. It throws for states it does not cover and for any other container
 * type. CanProceed gates the run on a requested, user-selectable item, and ResolveFeatureState
 * turns each feature into Local or Absent.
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
    internal class InstallPolicy : PlanPolicyBase
    {
        public InstallPolicy() : base(EActionMode.Install)
        {
        }

        public override RequestState ResolveRequestState(IEnumerable<ISubItem> subItems, IAvailablePackage package)
        {
            var type = package.ContainerType;
            var state = package.State;
            var id = package.Id;
            // True when at least one sub item whose PackageType equals package.Type is both
            // supported and requested. An empty sequence gives false, and so do requested items of
            // other types, so the package then takes the not-requested branch.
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
                    }

                    // A requested package with a newer version already installed is cached rather
                    // than made present.
                    if (state == EPackageState.NewerInstalled)
                    {
                        return RequestState.Cache;
                    }

                    throw BuildStateException(id, requested, state);
                }

                // An MSI package that is not requested is cached in all four known states. Only an
                // unlisted state reaches the exception.
                switch (state)
                {
                    case EPackageState.Installed:
                    case EPackageState.ShouldUpgraded:
                    {
                        return RequestState.Cache;
                    }
                }

                if (state == EPackageState.NotInstalled || state == EPackageState.NewerInstalled)
                {
                    return RequestState.Cache;
                }

                throw BuildStateException(id, requested, state);
            }

            if (type != EContainerType.EXE)
            {
                throw new Exception(StringTable.CachedText172());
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
                    }

                    if (state == EPackageState.NewerInstalled)
                    {
                        return RequestState.Cache;
                    }

                    throw BuildStateException(id, requested, state);
                }

                // Unlike MSI, an EXE package that is installed but not requested stays Present
                // instead of being cached.
                switch (state)
                {
                    case EPackageState.Installed:
                    {
                        return RequestState.Present;
                    }
                }

                if (state == EPackageState.NotInstalled || state == EPackageState.ShouldUpgraded || state == EPackageState.NewerInstalled)
                {
                    return RequestState.Cache;
                }

                throw BuildStateException(id, requested, state);
            }
        }

        public override bool CanProceed(IEnumerable<ISubItem> subItems)
        {
            // Returns false for an empty sequence. A single item must be supported, Userable and
            // requested at the same time for planning to proceed.
            return subItems.Any(s => s.IsSupported && s.Userable && s.Requested);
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
