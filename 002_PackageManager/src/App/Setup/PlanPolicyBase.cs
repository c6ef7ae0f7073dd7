/*
 * Base for planning policies. It stores the action mode a policy serves, declares the three
 * decisions subclasses make for packages, features and proceeding, and builds the shared error for
 * unsupported package states.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Models;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    internal abstract class PlanPolicyBase : IStateResolver
    {
        public EActionMode ActionMode { get; }
        public PlanPolicyBase(EActionMode actionMode)  
        {
            ActionMode = actionMode;
        }

        protected Exception BuildStateException(string id, bool requested, EPackageState state)
        {
            // The message receives the package id, the requested flag and the state's enum name.
            // An undefined state value has no name, so it formats as empty text.
            return new Exception(string.Format(StringTable.CachedText95(), id, requested, System.Enum.GetName(typeof(EPackageState), state)));
        }

        public abstract RequestState ResolveRequestState(IEnumerable<ISubItem> subItems, IAvailablePackage package);

        public abstract FeatureState ResolveFeatureState(ISubItem feature);

        public abstract bool CanProceed(IEnumerable<ISubItem> subItems);
    }
}
