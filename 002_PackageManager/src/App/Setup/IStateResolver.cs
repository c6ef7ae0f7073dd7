/*
 * Turns sub-items and an available package into WiX Burn request and feature states. It also
 * reports through CanProceed whether a set of sub-items allows setup to continue under ActionMode.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;
using System.Collections.Generic;

namespace App.Setup
{
    internal interface IStateResolver
    {
        RequestState ResolveRequestState(IEnumerable<ISubItem> subItems, IAvailablePackage package);
        FeatureState ResolveFeatureState(ISubItem subItem);
        bool CanProceed(IEnumerable<ISubItem> subItems);
        EActionMode ActionMode { get; }
    }
}
