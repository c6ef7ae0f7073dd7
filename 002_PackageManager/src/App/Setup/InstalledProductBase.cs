/*
 * Base for checks of an already installed product. It stores the product's version and asks
 * Windows Installer, by product code, whether the product is installed and which features it
 * reports. Subclasses implement LoadAvailable to mark entries of the available-package dictionary
 * from those answers.
 */
using System;
using System.Collections.Generic;

using Microsoft.Deployment.WindowsInstaller;

using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup
{
    internal abstract class InstalledProductBase : IVersionedPackage
    {
        private readonly Version version;

        public abstract void LoadAvailable(IDictionary<EPackage, IAvailablePackage> availablePackages);

        public InstalledProductBase(Version version)
        {
            this.version = version;
        }

        public Version Version
        {
            get
            {
                return this.version;
            }
        }

        protected bool IsProductInstalled(string prodcutCode)
        {
            ProductInstallation installation;
            installation = new ProductInstallation(prodcutCode);
            return installation != null && installation.IsInstalled;
        }

        /// <summary>
        /// Returns an empty list when the product is not installed. A feature whose name
        /// PackageResolver fails to convert, by throwing, is skipped, so the result holds only
        /// features that map to an EFeature for the given package.
        /// </summary>
        protected IEnumerable<EFeature> GetInstalledFeatures(EPackage package, string prodcutCode)
        {
            ProductInstallation installation = new ProductInstallation(prodcutCode);
            if (installation != null && installation.IsInstalled)
            {
                List<EFeature> features = new List<EFeature>();

                foreach (FeatureInstallation feature in installation.Features)
                {
                    try
                    {
                        EFeature installedFeature = PackageResolver.FeatureCommandAsEFeature(package, feature.FeatureName);
                        features.Add(installedFeature);
                    }
                    catch(Exception)
                    {
                        // #Suppressed
                    }
                }

                return features;
            }

            return new List<EFeature>();
        }
    }
}
