/*
 * Holds the plan: every item keyed by EItem, the planned packages keyed by EPackage, and the
 * desktop and program-menu shortcut choices. Option has no setter, so through this interface the
 * option changes only via RequestInstallationOption. InstallationOptionChangedEvent and
 * PlannedEvent notify listeners.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Models;
using System.Collections.Generic;
using PackageManager.Installer.PackageContainers;

using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.Installer.Planners
{
    public interface IPlanner : IConstant
    {
        bool InstallDesktopShortcut { get; set; }
        bool InstallProgramMenuShortcut { get; set; }
        IDictionary<EItem, IItem> FullItems{ get;}
        IDictionary<EPackage, IPlannedPackage> PlannedPackages { get; }
        void RequestInstallationOption(EInstallationOption option);
        event InstallationOptionChangedEventHandler InstallationOptionChangedEvent;
        event PlannedEventHandler PlannedEvent;
        EInstallationOption Option { get;}
    }
}
