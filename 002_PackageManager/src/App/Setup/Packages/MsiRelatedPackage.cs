/*
 * Models an MSI product found on the machine, identified by its product code. The constructor
 * reads everything from Windows Installer: the version from the product installation, and the
 * features, each turned into a BundledPackage selection. Path and UpgradeCode are only set from
 * outside.
 */
using System;
using System.Collections.Generic;
using PackageManager.Installer.Enums;
using Microsoft.Deployment.WindowsInstaller;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    internal class MsiRelatedPackage : RelatedPackageBase, IMsiPackageRelated, IPathSettings
    {
        private IEnumerable<IFeatureSelection> m_Features;
        private string m_UpgradeCode;
        private string m_Path;
        private string m_Title;

        public MsiRelatedPackage(string id, string productCode)
            : base(EContainerType.MSI)
        {
            Id = id;
            Type = ResolvePackage(Id);
            // The product code is stored in the title field, and the version and features are then
            // looked up with that value.
            Title(productCode);
            Version = GetVersion(Title());
            GetFeatures(Title(), Type);
        }

        /// <summary>
        /// Returns the features read at construction.
        /// </summary>
        public IEnumerable<IFeatureSelection> Features()
        {
            return m_Features;
        }

        private void SetFeatures(IEnumerable<IFeatureSelection> value)
        {
            m_Features = value;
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

        public string UpgradeCode()
        {
            return m_UpgradeCode;
        }

        public void UpgradeCode(string value)
        {
            m_UpgradeCode = value;
        }

        private Version GetVersion(string defaultProductCode)
        {
            // ProductInstallation queries Windows Installer for this product code, and the version
            // is whatever the installer reports for it.
            var productIstallation = new ProductInstallation(defaultProductCode);
            return productIstallation.ProductVersion;
        }

        private void GetFeatures(string productCode, EPackage package)
        {
            var list = new List<IFeatureSelection>();
            var msi = new ProductInstallation(productCode);
            // When the product is not installed the list stays empty, so after construction
            // Features returns an empty sequence rather than null.
            if (msi.IsInstalled)
            {
                foreach (FeatureInstallation feature in msi.Features)
                {
                    // A feature counts as selected only when its state is Local; advertised,
                    // source or absent features are recorded as not selected.
                    list.Add(new BundledPackage(feature.FeatureName, feature.State == InstallState.Local, package));
                }
            }

            SetFeatures(list);
         }
    }
}
