/*
 * Builds an MSI package from an XPath navigator over its description node. ReadAttributes runs
 * once in the constructor. It fills the inherited fields plus the transforms, an optional title
 * and path, and a version taken from the description rather than from the machine. The feature map
 * starts empty and is created on first request; callers fill it through the returned dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using App.Strings;
using PackageManager.Installer.Enums;

namespace App.Setup.Packages
{
    internal class MsiPackage3 : InstallablePackage, IPackageFeatureMap, IPathSettings
    {
        private string m_Transforms;
        /// <summary>
        /// Created lazily by FeatureMap and then shared by every caller.
        /// </summary>
        private IDictionary<EFeature, IFeatureInstallState> m_Features;
        private string m_Path;
        private string m_Title;

        public MsiPackage3(XPathNavigator navigator)
            : base(EContainerType.MSI)
        {
            ReadAttributes(navigator);
        }

        private void ReadAttributes(XPathNavigator navigator)
        {
            string id = XPathHelper.SelectValue(navigator, StringTable.CachedText175());
            if (id == null)
                throw new Exception(StringTable.CachedText183());
            Id = id;
            Type = ResolvePackage(id);
            // Transforms is required; only a missing attribute is rejected, so an empty value is
            // accepted as is.
            string transforms = XPathHelper.SelectValue(navigator, StringTable.CachedText67());
            if (transforms == null)
                throw new Exception(StringTable.CachedText194());
            Transforms(transforms);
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
            // Title and path are optional; when they are absent, their fields stay null instead of
            // throwing.
            string title = XPathHelper.SelectValue(navigator, StringTable.CachedText195());
            if (title != null)
                Title(title);
            string path = XPathHelper.SelectValue(navigator, StringTable.CachedText196());
            if (path != null)
                Path(path);
            string index = XPathHelper.SelectValue(navigator, StringTable.CachedText192());
            if (index == null)
                throw new Exception(StringTable.CachedText193());
            // An index that is present but non-numeric or out of range reuses the missing-index
            // message.
            try
            {
                Index(int.Parse(index));
            }
            catch
            {
                throw new Exception(StringTable.CachedText193());
            }
            string version = XPathHelper.SelectValue(navigator, StringTable.CachedText197());
            if (version == null)
                throw new Exception(StringTable.CachedText198());
            // The Version constructor throws its own exception for a malformed string; that
            // exception is not wrapped the way the index error is.
            Version = new Version(version);
            // Set last because it depends on the Type resolved from the id.
            IsRepairable = RepairSupport.IsCorePackage(Type);
        }

        public string Transforms()
        {
            return m_Transforms;
        }

        public void Transforms(string value)
        {
            m_Transforms = value;
        }

        /// <summary>
        /// Returns the same dictionary on every call and creates it only when first needed, so
        /// entries added by one caller are seen by the next.
        /// </summary>
        public IDictionary<EFeature, IFeatureInstallState> FeatureMap()
        {
            if (m_Features == null)
                m_Features = new Dictionary<EFeature, IFeatureInstallState>();
            return m_Features;
        }

        public string Path()
        {
            return m_Path;
        }

        public void Path(string value)
        {
            m_Path = value;
        }

        public string Title()
        {
            return m_Title;
        }

        public void Title(string value)
        {
            m_Title = value;
        }
    }
}
