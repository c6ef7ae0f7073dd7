/*
 * Marks the packages in the available set that match an earlier product generation already on the
 * machine. LoadAvailable asks Windows Installer about two product codes. When the first is
 * installed, four file packages are marked unconditionally. When the second is installed, its
 * reported features decide which of five driver packages are marked. Marking sets the package
 * state to true and, for an MsiPackage3, also sets the flag of the matching feature in its feature
 * map. Packages absent from the dictionary are skipped, and nothing here ever unmarks a package.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Strings;

using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    internal class LabViewPackageStates : InstalledProductBase
    {
        private const string LabViewGenesysIEEEDriverMSI = "{E5BA85C7-1B77-4168-9E98-F43034287939}";
        private const string LabViewDriverMSI = "{D0EB23FD-1528-43BE-9C71-FCD12C679975}";

        /// <summary>
        /// OlderPackageFinder compares against this version. Version parses it from string-table
        /// text, so text that is not a valid version makes construction throw.
        /// </summary>
        public LabViewPackageStates() : base(new Version(StringTable.CachedText180()))
        {
        }

        public override void LoadAvailable(IDictionary<EPackage, IAvailablePackage> availablePackages)
        {
            // The two product checks are independent, so both, one or neither may run.
            if (IsProductInstalled(StringTable.CachedText181()))
            {
                ResolveEtherCATFile2_008Package(availablePackages);
            }

            if (IsProductInstalled(StringTable.CachedText182()))
            {
                // Feature names are converted for this driver product's EPackage value. The result
                // is a materialized list, so the five Any calls below rescan it instead of
                // querying the installer again.
                IEnumerable<EFeature> installedFeatures = GetInstalledFeatures(EPackage.LabViewDriverMSI, StringTable.CachedText182());
                ResolveLabViewDriverMSII(availablePackages, installedFeatures);
            }
        }

        /// <summary>
        /// Each of the five blocks pairs one driver package with the feature of the same name stem.
        /// The package is marked only when that feature is in installedFeatures. A package that is
        /// in the dictionary but lacks its feature is left unchanged.
        /// </summary>
        private void ResolveLabViewDriverMSII(IDictionary<EPackage, IAvailablePackage> availablePackages, IEnumerable<EFeature> installedFeatures)
        {
            IAvailablePackage ieeePackage, serialPackage, lanPackage, plusPackage, zPlusPackage;

            if (availablePackages.TryGetValue(EPackage.LabViewGenesysIEEEDriverMSI, out ieeePackage))
            {
                if (installedFeatures.Any(x => x == EFeature.GenesysIEEELabVIEWDrivers))
                {
                    ieeePackage.SetPackageState(true);
                    // A package that is not an MsiPackage3 keeps only the package-level state,
                    // because the feature map is reached only through that type.
                    MsiPackage3 package = ieeePackage as MsiPackage3;
                    if (package != null)
                    {
                        IFeatureInstallState feature;
                        // If the feature map has no entry for this feature, the package stays
                        // marked but no feature flag changes.
                        if (package.FeatureMap().TryGetValue(EFeature.GenesysIEEELabVIEWDrivers, out feature))
                        {
                            feature.SetFlag(true);
                        }
                    }
                }
            }

            if (availablePackages.TryGetValue(EPackage.LabViewGenesysSerialDriverMSI, out serialPackage))
            {
                if (installedFeatures.Any(x => x == EFeature.GenesysSerialLabVIEWDrivers))
                {
                    serialPackage.SetPackageState(true);
                    MsiPackage3 package = serialPackage as MsiPackage3;
                    if (package != null)
                    {
                        IFeatureInstallState feature;
                        if (package.FeatureMap().TryGetValue(EFeature.GenesysSerialLabVIEWDrivers, out feature))
                        {
                            feature.SetFlag(true);
                        }
                    }
                }

            }

            if (availablePackages.TryGetValue(EPackage.LabViewGenesysLANDriverMSI, out lanPackage))
            {
                if (installedFeatures.Any(x => x == EFeature.GenesysLANLabVIEWDrivers))
                {
                    lanPackage.SetPackageState(true);
                    MsiPackage3 package = lanPackage as MsiPackage3;
                    if (package != null)
                    {
                        IFeatureInstallState feature;
                        if (package.FeatureMap().TryGetValue(EFeature.GenesysLANLabVIEWDrivers, out feature))
                        {
                            feature.SetFlag(true);
                        }
                    }
                }
            }

            if (availablePackages.TryGetValue(EPackage.LabViewGenesysPlusDriverMSI, out plusPackage))
            {
                if (installedFeatures.Any(x => x == EFeature.GenesysPlusLabVIEWDrivers))
                {
                    plusPackage.SetPackageState(true);
                    MsiPackage3 package = plusPackage as MsiPackage3;
                    if (package != null)
                    {
                        IFeatureInstallState feature;
                        if (package.FeatureMap().TryGetValue(EFeature.GenesysPlusLabVIEWDrivers, out feature))
                        {
                            feature.SetFlag(true);
                        }
                    }
                }
            }

            if (availablePackages.TryGetValue(EPackage.LabViewZPlusDriverMSI, out zPlusPackage))
            {
                if (installedFeatures.Any(x => x == EFeature.ZPlusLabVIEWDrivers))
                {
                    zPlusPackage.SetPackageState(true);
                    MsiPackage3 package = zPlusPackage as MsiPackage3;
                    if (package != null)
                    {
                        IFeatureInstallState feature;
                        if (package.FeatureMap().TryGetValue(EFeature.ZPlusLabVIEWDrivers, out feature))
                        {
                            feature.SetFlag(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the driver packages, these four are marked whenever they are in the dictionary,
        /// with no feature check. LoadAvailable calls this only after the first product code
        /// reports as installed.
        /// </summary>
        private void ResolveEtherCATFile2_008Package(IDictionary<EPackage, IAvailablePackage> availablePackages)
        {
            IAvailablePackage file2_008Package;

            if (availablePackages.TryGetValue(EPackage.EtherCATFile2_008MSI, out file2_008Package))
            {
                file2_008Package.SetPackageState(true);
                MsiPackage3 package = file2_008Package as MsiPackage3;
                if (package != null)
                {
                    IFeatureInstallState feature;
                    if (package.FeatureMap().TryGetValue(EFeature.EtherCATESIFile2_008, out feature))
                    {
                        feature.SetFlag(true);
                    }
                }
            }

            // The remaining three file packages follow the same pattern as the first, and each is
            // paired with the feature that carries its own numeric suffix.
            IAvailablePackage file2_012Package, file2_016Package, file2_017Package;
            if (availablePackages.TryGetValue(EPackage.EtherCATFile2_012MSI, out file2_012Package))
            {
                file2_012Package.SetPackageState(true);
                MsiPackage3 package = file2_012Package as MsiPackage3;
                if (package != null)
                {
                    IFeatureInstallState feature;
                    if (package.FeatureMap().TryGetValue(EFeature.EtherCATESIFile2_012, out feature))
                    {
                        feature.SetFlag(true);
                    }
                }
            }

            if (availablePackages.TryGetValue(EPackage.EtherCATFile2_016MSI, out file2_016Package))
            {
                file2_016Package.SetPackageState(true);
                MsiPackage3 package = file2_016Package as MsiPackage3;
                if (package != null)
                {
                    IFeatureInstallState feature;
                    if (package.FeatureMap().TryGetValue(EFeature.EtherCATESIFile2_016, out feature))
                    {
                        feature.SetFlag(true);
                    }
                }
            }

            if (availablePackages.TryGetValue(EPackage.EtherCATFile2_017MSI, out file2_017Package))
            {
                file2_017Package.SetPackageState(true);
                MsiPackage3 package = file2_017Package as MsiPackage3;
                if (package != null)
                {
                    IFeatureInstallState feature;
                    if (package.FeatureMap().TryGetValue(EFeature.EtherCATESIFile2_017, out feature))
                    {
                        feature.SetFlag(true);
                    }
                }
            }
        }
    }
}
