/*
 * Repair policy: a package is repaired only when it is installed and marked repairable. Features
 * are ignored, planning may always proceed, and every feature state is left Unknown.
 */
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    internal class RepairPlan : PlanPolicyBase
    {
        public RepairPlan()
            : base(EActionMode.Repair)
        {
        }

        public override RequestState ResolveRequestState(
            IEnumerable<ISubItem> features,
            IAvailablePackage package)
        {
            // NewerInstalled and ShouldUpgraded packages get None, as do installed packages that
            // are not repairable.
            if (package.State == EPackageState.Installed &&
                package.IsRepairable) return RequestState.Repair;
            else return RequestState.None;
        }

        public override bool CanProceed(IEnumerable<ISubItem> features)
        {
            return true;
        }

        public override FeatureState ResolveFeatureState(ISubItem feature)
        {
            return FeatureState.Unknown;
        }
    }
}
