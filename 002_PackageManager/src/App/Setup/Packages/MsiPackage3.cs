using System;
using System.Collections.Generic;
using System.Xml.XPath;
using App.Strings;
using PackageManager.Installer.Enums;

namespace App.Setup.Packages
{
    /// <summary>
    /// MSI package read from a bundle manifest node, holding the feature map and path settings used
    /// for planning.
    /// </summary>
    internal class MsiPackage3 : InstallablePackage, IPackageFeatureMap, IPathSettings
    {
        private string m_Transforms;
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
            string valueAsString1 = XPathHelper.SelectValue(navigator, StringTable.CachedText175());
            if (valueAsString1 == null)
                throw new Exception(StringTable.CachedText183());
            Id = valueAsString1;
            EPackage epackage = ResolvePackage(valueAsString1);
            Type = epackage;
            string valueAsString2 = XPathHelper.SelectValue(navigator, StringTable.CachedText67());
            if (valueAsString2 == null)
                throw new Exception(StringTable.CachedText194());
            Transforms(valueAsString2);
            bool? valueAsBoolean1 = XPathHelper.SelectBool(navigator, StringTable.CachedText184());
            if (!valueAsBoolean1.HasValue)
                throw new Exception(StringTable.CachedText185());
            Permanent = valueAsBoolean1.Value;
            bool? valueAsBoolean2 = XPathHelper.SelectBool(navigator, StringTable.CachedText186());
            if (!valueAsBoolean2.HasValue)
                throw new Exception(StringTable.CachedText187());
            Cache = valueAsBoolean2.Value;
            bool? valueAsBoolean3 = XPathHelper.SelectBool(navigator, StringTable.CachedText188());
            if (!valueAsBoolean3.HasValue)
                throw new Exception(StringTable.CachedText189());
            Vital = valueAsBoolean3.Value;
            bool? valueAsBoolean4 = XPathHelper.SelectBool(navigator, StringTable.CachedText190());
            if (!valueAsBoolean4.HasValue)
                throw new Exception(StringTable.CachedText191());
            DisplayInternalUI = valueAsBoolean4.Value;
            string valueAsString3 = XPathHelper.SelectValue(navigator, StringTable.CachedText195());
            if (valueAsString3 != null)
                Title(valueAsString3);
            string valueAsString4 = XPathHelper.SelectValue(navigator, StringTable.CachedText196());
            if (valueAsString4 != null)
                Path(valueAsString4);
            string valueAsString5 = XPathHelper.SelectValue(navigator, StringTable.CachedText192());
            if (valueAsString5 == null)
                throw new Exception(StringTable.CachedText193());
            // A non-numeric or overflowing value raises the same message as a missing one.
            try
            {
                Index(int.Parse(valueAsString5));
            }
            catch
            {
                throw new Exception(StringTable.CachedText193());
            }
            string valueAsString6 = XPathHelper.SelectValue(navigator, StringTable.CachedText197());
            if (valueAsString6 == null)
                throw new Exception(StringTable.CachedText198());
            // Throws if the version text is malformed; the value is compared against the installed
            // version in GetState.
            Version = new Version(valueAsString6);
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
        /// Created lazily, so callers always get a non-null map that they share and can add to.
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
