/*
 * Builds an EXE package from an XPath navigator over its description node. The constructor first
 * reads and validates the attributes, which sets Type. It then uses Type to pick a fixed version
 * and a registry check for two specific packages, and leaves Version unset for any other type.
 * Setting IsNewerInstalled here makes the inherited State report NewerInstalled, whatever the
 * installed flag later says.
 */
using System;
using System.Xml.XPath;
using App.Strings;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Helpers;

namespace App.Setup.Packages
{
    internal class ExePackage : InstallablePackage, IExePackage
    {
        public ExePackage(XPathNavigator navigator)
            : base(EContainerType.EXE)
        {
            ReadAttributes(navigator);
            if (Type == EPackage.IviSharedComponentsExe)
            {
                Version = PackageVersions.AlternateVersion;
                if (RegistryHelper.IsNewerVersionInstalled())
                {
                    IsNewerInstalled = true;
                }
            }
            else if (Type == EPackage.WinPcapPackagesExe)
            {
                Version = PackageVersions.WinPcapVersion;
                if (RegistryHelper.LambdaKeyExists())
                {
                    IsNewerInstalled = true;
                }
            }
        }

        private void ReadAttributes(XPathNavigator navigator)
        {
            // Each required attribute is read and checked in turn; the first one missing throws,
            // so the fields after it stay unset.
            string id = XPathHelper.SelectValue(navigator, StringTable.CachedText175());
            if (id == null)
                throw new Exception(StringTable.CachedText183());
            Id = id;
            Type = ResolvePackage(id);
            bool? permanent = XPathHelper.SelectBool(navigator, StringTable.CachedText184());
            if (!permanent.HasValue)
                throw new Exception(StringTable.CachedText185());
            Permanent = permanent.Value;
            bool? cache = XPathHelper.SelectBool(navigator, StringTable.CachedText186());
            if (!cache.HasValue)
                throw new Exception(StringTable.CachedText187());
            Cache = cache.Value;
            bool? vital = XPathHelper.SelectBool(navigator, StringTable.CachedText188());
            if (!vital.HasValue)
                throw new Exception(StringTable.CachedText189());
            Vital = vital.Value;
            bool? displayInternalUI = XPathHelper.SelectBool(navigator, StringTable.CachedText190());
            if (!displayInternalUI.HasValue)
                throw new Exception(StringTable.CachedText191());
            DisplayInternalUI = displayInternalUI.Value;
            string index = XPathHelper.SelectValue(navigator, StringTable.CachedText192());
            if (index == null)
                throw new Exception(StringTable.CachedText193());
            // A value that is present but is not an integer, or is out of int range, is reported
            // with the same message as a missing index.
            try
            {
                Index(int.Parse(index));
            }
            catch
            {
                throw new Exception(StringTable.CachedText193());
            }
            // Set last because it depends on the Type resolved from the id.
            IsRepairable = RepairSupport.IsCorePackage(Type);
        }
    }
}
