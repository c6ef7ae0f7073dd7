namespace App.Setup
{
    using System.Collections.Generic;
    using App.Setup.Packages;
    using PackageManager.Installer.Enums;

    /// <summary>
    /// A Static Method library of extension functions that provide additional
    /// behaviours for the <see cref="EPackage"/> and <see cref="EFeature"/> Enums.
    /// </summary>
    internal static class RepairSupport
    {
        /// <summary>
        /// Determines if the specified EPackage item is one of the
        /// core installer packages.
        /// </summary>
        /// <param name="package">Specifies the EPackage to evaluate.</param>
        /// <returns>
        /// boolean flag <see langword="true"/> if the evaluted
        /// package is a core package; otherwise boolean flag
        /// <see langword="false"/>.
        /// </returns>
        public static bool IsCorePackage(this EPackage package)
        {
            // WinPcap is the only package treated as non-core. Every other value, including
            // IviSharedComponentsExe and values added later, counts as core.
            if (package == EPackage.WinPcapPackagesExe)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the specified EPackage item is one of the
        /// required host deployment packages.
        /// </summary>
        /// <param name="package">Specifies the EPackage to evaluate.</param>
        /// <returns>
        /// boolean flag <see langword="true"/> if the evaluted
        /// package is a required host deployment package; otherwise
        /// boolean flag <see langword="false"/>.
        /// </returns>
        public static bool IsRequiredHostPackage(this EPackage package)
        {
            // Only these two executable packages count as required host packages. WinPcap is
            // therefore both non-core and host, while IVI shared components are both core and
            // host.
            switch (package)
            {
                case EPackage.IviSharedComponentsExe:
                    return true;
                case EPackage.WinPcapPackagesExe:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Extension that returns the collection of dependant packages for
        /// a specified feature. Empty collection returned if no dependants.
        /// </summary>
        /// <param name="feature">Specifies the EFeature to evaluate.</param>
        /// <returns>The packages that depend on the specified feature.</returns>
        public static IEnumerable<IPackageRef> GetDependantFeatures(
            this EFeature feature)
        {
            // Each call builds a new list, so callers may modify the result without affecting
            // later calls. An unlisted feature gets an empty list, never null.
            switch (feature)
            {
                // The control panel feature pulls in the WinPcap executable package.
                case EFeature.VirtualControlPanel:
                    return new List<IPackageRef>
                    {
                        new ExePackage2(EPackage.WinPcapPackagesExe)
                    };
                // Each IVI driver main feature lists its own MSI together with that MSI's doc and
                // source features, plus the shared IVI components executable. Removing the main
                // feature therefore also concerns the features that sit on top of it.
                case EFeature.GenesysPlusIVIDriverx64MainFeature:
                    return new List<IPackageRef>
                    {
                        new MsiPackage2(EPackage.GenesysPlusIVIDrivers64Msi,
                            new List<EFeature>
                            {
                                EFeature.GenesysPlusIVIDriverx64DocFeature,
                                EFeature.GenesysPlusIVIDriverx64SourceFeature
                            }
                        ),
                        new ExePackage2(EPackage.IviSharedComponentsExe)
                    };
                case EFeature.GenesysPlusIVIDriverx86MainFeature:
                    return new List<IPackageRef>
                    {
                        new MsiPackage2(EPackage.GenesysPlusIVIDrivers86Msi,
                            new List<EFeature>
                            {
                                EFeature.GenesysPlusIVIDriverx86DocFeature,
                                EFeature.GenesysPlusIVIDriverx86SourceFeature
                            }
                        ),
                        new ExePackage2(EPackage.IviSharedComponentsExe)
                    };
                case EFeature.GenesysIVIDriverx64MainFeature:
                    return new List<IPackageRef>
                    {
                        new MsiPackage2(EPackage.GenesysIVIDrivers64Msi,
                            new List<EFeature>
                            {
                                EFeature.GenesysIVIDriverx64DocFeature,
                                EFeature.GenesysIVIDriverx64SourceFeature
                            }
                        ),
                        new ExePackage2(EPackage.IviSharedComponentsExe)
                    };
                case EFeature.GenesysIVIDriverx86MainFeature:
                    return new List<IPackageRef>
                    {
                        new MsiPackage2(EPackage.GenesysIVIDrivers86Msi,
                            new List<EFeature>
                            {
                                EFeature.GenesysIVIDriverx86DocFeature,
                                EFeature.GenesysIVIDriverx86SourceFeature
                            }
                        ),
                        new ExePackage2(EPackage.IviSharedComponentsExe)
                    };
                // ZPlus lists only its doc feature, which matches the missing source mapping in
                // the feature resolver.
                case EFeature.ZPlusIVIDriverMainFeature:
                    return new List<IPackageRef>
                    {
                        new MsiPackage2(EPackage.ZPlusIVIDriversMsi,
                            new List<EFeature>
                            {
                                EFeature.ZPlusIVIDriverDocFeature
                            }
                        ),
                        new ExePackage2(EPackage.IviSharedComponentsExe)
                    };
                default:
                    return new List<IPackageRef>();
            }
        }

        /// <summary>
        /// Determines if the specified EFeature item is a program menu
        /// or desktop icon that needs to be processed.
        /// </summary>
        /// <param name="feature">Specifies the EFeature to evaluate.</param>
        /// <returns>
        /// boolean flag <see langword="true"/> if the evaluted
        /// feature is a program menu or desktop icon that needs
        /// to be processed; otherwise boolean flag <see langword="false"/>.
        /// </returns>
        public static bool IsApplicationFeature(
            this EFeature feature)
        {
            // The default is true, so a new EFeature counts as an application feature unless it is
            // added to the false cases here. Doc and source sub-features, shortcuts and the older
            // guide and ESI features are excluded.
            switch (feature)
            {
                case EFeature.GenesysPlusIVIDriverx64DocFeature:
                    return false;
                case EFeature.GenesysPlusIVIDriverx86DocFeature:
                    return false;
                case EFeature.GenesysPlusIVIDriverx64SourceFeature:
                    return false;
                case EFeature.GenesysPlusIVIDriverx86SourceFeature:
                    return false;
                case EFeature.GenesysIVIDriverx64DocFeature:
                    return false;
                case EFeature.GenesysIVIDriverx86DocFeature:
                    return false;
                case EFeature.GenesysIVIDriverx64SourceFeature:
                    return false;
                case EFeature.GenesysIVIDriverx86SourceFeature:
                    return false;
                case EFeature.ZPlusIVIDriverDocFeature:
                    return false;
                case EFeature.GuideProgramMenuShortcut:
                    return false;
                case EFeature.LabVIEWGenesysPlusDriversProgramMenuShorcut:
                case EFeature.LabVIEWGenesysIEEEDriversProgramMenuShorcut:
                case EFeature.LabVIEWGenesysLANDriversProgramMenuShorcut:
                case EFeature.LabVIEWGenesysSerialDriversProgramMenuShorcut:
                case EFeature.LabVIEWZPlusDriversProgramMenuShorcut:
                    return false;
                case EFeature.VirtualControlPanelDesktopShorcut:
                    return false;
                case EFeature.EtherCATESIFile2_008ProgramMenuShorcut:
                case EFeature.EtherCATESIFile2_012ProgramMenuShorcut:
                case EFeature.EtherCATESIFile2_016ProgramMenuShorcut:
                case EFeature.EtherCATESIFile2_017ProgramMenuShorcut:
                case EFeature.EtherCATESIFile2_018ProgramMenuShorcut:
                    return false;
                case EFeature.EtherCATESIFileProgramMenuShorcut:
                    return false;
                case EFeature.VirtualControlPanelProgramMenuShorcut:
                    return false;
                case EFeature.ApplicationGuideManual:
                    return false;
                case EFeature.VirtualControlPanelCHM:
                    return false;
                case EFeature.EtherCATESIFile:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns the top-level content item associated with a given
        /// installer package for presentation and navigation purposes.
        /// </summary>
        /// <param name="package">
        /// The installer package for which the corresponding
        /// <see cref="EItem"/> content group is determined.
        /// </param>
        /// <returns>
        /// The <see cref="EItem"/> that identifies the content group
        /// presented to the user for the specified installer package.
        /// </returns>
        public static EItem ToEItem(
            this EPackage package)
        {
            // Packages without a case, such as EtherCATFileMSI and LabViewDriverMSI, return
            // EItem.None.
            var eItem = EItem.None;
            switch (package)
            {
                case EPackage.GuidesMSI:
                    eItem = EItem.Guides;
                    break;
                case EPackage.EtherCATFile2_008MSI:
                case EPackage.EtherCATFile2_012MSI:
                case EPackage.EtherCATFile2_016MSI:
                case EPackage.EtherCATFile2_017MSI:
                case EPackage.EtherCATFile2_018MSI:
                    eItem = EItem.EtherCATFiles;
                    break;
                case EPackage.VirtualControlPanelMsi:
                    eItem = EItem.VirtualControlPanel;
                    break;
                // IVI shared components are shown under the IVI driver group, the same group as
                // the drivers that list it as a dependency.
                case EPackage.IviSharedComponentsExe:
                    eItem = EItem.IVIDrivers;
                    break;
                case EPackage.GenesysPlusIVIDrivers64Msi:
                    eItem = EItem.IVIDrivers;
                    break;
                case EPackage.GenesysPlusIVIDrivers86Msi:
                    eItem = EItem.IVIDrivers;
                    break;
                case EPackage.GenesysIVIDrivers64Msi:
                    eItem = EItem.IVIDrivers;
                    break;
                case EPackage.GenesysIVIDrivers86Msi:
                    eItem = EItem.IVIDrivers;
                    break;
                case EPackage.ZPlusIVIDriversMsi:
                    eItem = EItem.IVIDrivers;
                    break;
                case EPackage.LabViewGenesysSerialDriverMSI:
                case EPackage.LabViewGenesysIEEEDriverMSI:
                case EPackage.LabViewGenesysLANDriverMSI:
                case EPackage.LabViewGenesysPlusDriverMSI:
                case EPackage.LabViewZPlusDriverMSI:
                    eItem = EItem.LabViewDrivers;
                    break;
                // WinPcap is shown under the control panel group because the control panel feature
                // depends on it.
                case EPackage.WinPcapPackagesExe:
                    eItem = EItem.VirtualControlPanel;
                    break;
                case EPackage.USBDrivers86MSI:
                    eItem = EItem.USBDrivers;
                    break;
                case EPackage.USBDrivers64MSI:
                    eItem = EItem.USBDrivers;
                    break;
            }

            return eItem;
        }
    }
}
