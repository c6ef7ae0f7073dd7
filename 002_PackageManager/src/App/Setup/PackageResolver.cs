/*
 * Maps installer identifiers onto the PackageManager enums in two lookups. PackageNameAsEPackage
 * turns a package name string into an EPackage. FeatureCommandAsEFeature turns a feature command
 * string, read in the context of an EPackage, into an EFeature. Several command constants share
 * one value, such as "MainFeature", "DocFeature" or "SourceFeature", so a command only means
 * something together with its package. Both lookups keep no state, compare strings with ordinal,
 * case-sensitive equality, and throw System.Exception rather than returning a default when nothing
 * matches.
 */
namespace App.Setup
{
    using System;
    using PackageManager.Installer.Enums;

    /// <summary>
    /// Defines and handles features associated with the application installer.
    /// </summary>
    internal static class PackageResolver
    {
        #region Application Feature Commands

        /// <summary>
        /// VirtualControlPanelFeature command.
        /// </summary>
        private const string VirtualControlPanelFeatureCommand = "AppStandardFeature";

        /// <summary>
        /// VirtualControlPanelIEEEFeature command.
        /// </summary>
        [Obsolete]
        private const string VirtualControlPanelIEEEFeatureCommand = "AppIEEEInterfaceFeature";

        /// <summary>
        /// VirtualControlPanelEtherCATFeature command.
        /// </summary>
        [Obsolete]
        private const string VirtualControlPanelEtherCATFeatureCommand = "AppEtherCATInterfaceFeature";

        /// <summary>
        /// VirtualControlPanelModbusFeature command.
        /// </summary>
        [Obsolete]
        private const string VirtualControlPanelModbusFeatureCommand = "AppModbusInterfaceFeature";

        /// <summary>
        /// VirtualControlPanelHelpFeature command.
        /// </summary>
        private const string VirtualControlPanelHelpFeatureCommand = "GuideFeature";

        /// <summary>
        /// VirtualControlPanelPDFCHMFeature command.
        /// </summary>
        [Obsolete]
        private const string VirtualControlPanelPDFCHMFeatureCommand = "ApplicationGuideFeature";

        /// <summary>
        /// VirtualControlPanelCHMFeature command.
        /// </summary>
        [Obsolete]
        private const string VirtualControlPanelCHMFeatureCommand = "VirtualControlPanelCHMFeature";

        /// <summary>
        /// As vc_ZPlusLabVIEWDriverFeature command.
        /// </summary>
        [Obsolete]
        private const string ZPlusLabViewFeatureCommand = "ZPlusLabViewFeature";

        /// <summary>
        /// As vc_GenesysSerialLabVIEWDriverFeature command.
        /// </summary>
        [Obsolete]
        private const string GenesysSerialLabViewFeatureCommand = "GenesysSerialLabViewFeature";

        /// <summary>
        /// As vc_GenesysIEEELabVIEWDriverFeature command.
        /// </summary>
        [Obsolete]
        private const string GenesysIEEELabViewFeatureCommand = "GenesysIEEELabViewFeature";

        /// <summary>
        /// As vc_GenesysLANLabVIEWDriverFeature command.
        /// </summary>
        [Obsolete]
        private const string GenesysLANLabViewFeatureCommand = "GenesysLANLabViewFeature";

        /// <summary>
        /// As vc_GlenesysPlusLabVIEWDriverFeature command.
        /// </summary>
        [Obsolete]
        private const string GenesysPlusLabViewFeatureCommand = "GenesysPlusLabViewFeature";

        /// <summary>
        /// ZPlusLabViewFeatures command.
        /// </summary>
        private const string ZPlusLabViewFeaturesCommand = "ZPlusLabViewFeatures";

        /// <summary>
        /// GenesysSerialLabViewFeatures command.
        /// </summary>
        private const string GenesysSerialLabViewFeaturesCommand = "GenesysSerialLabViewFeatures";

        /// <summary>
        /// GenesysIEEELabViewFeatures command.
        /// </summary>
        private const string GenesysIEEELabViewFeaturesCommand = "GenesysIEEELabViewFeatures";

        /// <summary>
        /// GenesysLANLabViewFeatures command.
        /// </summary>
        private const string GenesysLANLabViewFeaturesCommand = "GenesysLANLabViewFeatures";

        /// <summary>
        /// GenesysPlusLabViewFeatures command.
        /// </summary>
        private const string GenesysPlusLabViewFeaturesCommand = "GenesysPlusLabViewFeatures";

        /// <summary>
        /// As vc_EtherCATSlaveDeviceDriverFeature command.
        /// </summary>
        [Obsolete]
        private const string ESIFileFeatureCommand = "EtherCATSlaveFileFeature";

        /// <summary>
        /// CMPG_ECAT_ESI_2_008.xml Feature command.
        /// </summary>
        private const string ESIFile2_008FeatureCommand = "CMPG_ECAT_ESI_2_008xmlFeature";

        /// <summary>
        /// CMPG_ECAT_ESI_2_012.xml Feature command.
        /// </summary>
        private const string ESIFile2_012FeatureCommand = "CMPG_ECAT_ESI_2_012xmlFeature";

        /// <summary>
        /// CMPG_ECAT_ESI_2_016.xml Feature command.
        /// </summary>
        private const string ESIFile2_016FeatureCommand = "CMPG_ECAT_ESI_2_016xmlFeature";

        /// <summary>
        /// CMPG_ECAT_ESI_2_017.xml Feature command.
        /// </summary>
        private const string ESIFile2_017FeatureCommand = "CMPG_ECAT_ESI_2_017xmlFeature";

        /// <summary>
        /// CMPG_ECAT_ESI_2_018.xml Feature command.
        /// </summary>
        private const string ESIFile2_018FeatureCommand = "CMPG_ECAT_ESI_2_018xmlFeature";

        // Core Feature
        private const string VirtualControlPanelMainFeatureCommand = "MainFeature";

        #endregion Application Feature Commands

        #region Documentation Feature Commands

        /// <summary>
        /// Guides main feature.
        /// </summary>
        private const string GuidesMainFeatureCommand = "MainFeature";

        /// <summary>
        /// Guides Doc feature.
        /// </summary>
        private const string GuidesDocFeatureCommand = "DocFeature";

        /// <summary>
        /// Guides Source feature.
        /// </summary>
        private const string GuidesSourceFeatureCommand = "SourceFeature";

        #endregion Documentation Feature Commands

        #region ESI File 2.0 Feature Commands

        /// <summary>
        /// EtherCAT Files (2.0.x) Core Main Feature command.
        /// </summary>
        private const string EtherCATFileV2CoreMainFeatureCommand = "MainFeature";

        /// <summary>
        /// EtherCAT Files (2.0.x) Doc Feature command.
        /// </summary>
        private const string EtherCATFileV2DocFeatureCommand = "DocFeature";

        /// <summary>
        /// EtherCAT Files (2.0.x) Source Feature command.
        /// </summary>
        private const string EtherCATFileV2SourceFeatureCommand = "SourceFeature";

        #endregion ESI File 2.0 Feature Commands

        #region IVI Shared Components Core Feature Commands

        // IVI Shared Components.
        private const string IVISharedComponentsMainFeatureCommand = "MainFeature";

        /// <summary>
        /// IVI Shared Components Doc Feature command.
        /// </summary>
        private const string IVISharedComponentsDocFeatureCommand = "DocFeature";

        /// <summary>
        /// IVI Shared Components Source Feature command.
        /// </summary>
        private const string IVISharedComponentsSourceFeatureCommand = "SourceFeature";

        #endregion IVI Shared Components Core Feature Commands

        #region IVI Driver - Documentation Feature Commands

        /// <summary>
        /// IVI driver Doc Feature command.
        /// </summary>
        private const string IVIDriverDocFeatureCommand = "DocFeature";

        /// <summary>
        /// ZPlus IVI driver Doc Feature command.
        /// </summary>
        private const string ZPlusIVIDriverDocFeatureCommand = "DocFeature";

        #endregion IVI Driver - Documentation Feature Commands

        #region IVI Driver - Drivers Source Feature Commands

        /// <summary>
        /// IVI driver Source Feature command.
        /// </summary>
        private const string IVIDriverSourceFeatureCommand = "SourceFeature";

        #endregion IVI Driver - Drivers Source Feature Commands

        #region IVI Driver - Drivers Core Feature Commands

        // Core Feature
        private const string IVIDriversCoreMainFeatureCommand = "MainFeature";

        #endregion IVI Driver - Drivers Core Feature Commands

        #region USBDrivers Feature Commands

        // USBDrivers
        private const string USBDriversx86FeatureCommand = "USBDriversx86Feature";
        /// <summary>
        /// Checked only in the USBDrivers64MSI branch of FeatureCommandAsEFeature, just as the x86
        /// string is checked only in the USBDrivers86MSI branch. Passing the x64 command with the
        /// x86 package therefore throws rather than mapping across architectures.
        /// </summary>
        private const string USBDriversx64FeatureCommand = "USBDriversx64Feature";

        #endregion USBDrivers Feature Commands

        #region Windows Application Fetaures

        /// <summary>
        /// Program Menu Shortcuts command.
        /// </summary>
        private const string ProgramMenuShortcutsFeatureCommand = "ProgramMenuShortcutsFeature";

        /// <summary>
        /// Desktop Shortcuts command.
        /// </summary>
        private const string DesktopShortcutsFeatureCommand = "DesktopShortcutsFeature";

        #endregion Windows Application Fetaures

        #region Package Names

        /// <summary>
        /// EtherCAT ESI file package name.
        /// </summary>
        [Obsolete]
        public const string EtherCATFileMSIPackageName = "EtherCATFileMSI";

        /// <summary>
        /// EtherCAT ESI file (2.0.08) package name.
        /// </summary>
        public const string EtherCATFile2_008MSIPackageName = "EtherCATFile2_008MSI";

        /// <summary>
        /// EtherCAT ESI file (2.0.12) package name.
        /// </summary>
        public const string EtherCATFile2_012MSIPackageName = "EtherCATFile2_012MSI";

        /// <summary>
        /// EtherCAT ESI file (2.0.16) package name.
        /// </summary>
        public const string EtherCATFile2_016MSIPackageName = "EtherCATFile2_016MSI";

        /// <summary>
        /// EtherCAT ESI file (2.0.17) package name.
        /// </summary>
        public const string EtherCATFile2_017MSIPackageName = "EtherCATFile2_017MSI";

        /// <summary>
        /// EtherCAT ESI file (2.0.18) package name.
        /// </summary>
        public const string EtherCATFile2_018MSIPackageName = "EtherCATFile2_018MSI";

        /// <summary>
        /// Virtual control panel package name.
        /// </summary>
        public const string VirtualControlPanelMsiPackageName = "VirtualControlPanelMsi";

        /// <summary>
        /// Documents package name.
        /// </summary>
        public const string DocumentsMSIPackageName = "DocumentsMSI";

        /// <summary>
        /// IVI shared components package name.
        /// </summary>
        public const string IviSharedComponentsExePackageName = "IviSharedComponentsExe";

        /// <summary>
        /// Genesys Plus IVI drivers (x86) package name.
        /// </summary>
        public const string GenesysPlusIVIDrivers86MsiPackageName = "GenesysPlusIVIDrivers86Msi";

        /// <summary>
        /// Genesys Plus IVI drivers (x64) package name.
        /// </summary>
        public const string GenesysPlusIVIDrivers64MsiPackageName = "GenesysPlusIVIDrivers64Msi";

        /// <summary>
        /// Genesys IVI drivers (x86) package name.
        /// </summary>
        public const string GenesysIVIDrivers86MsiPackageName = "GenesysIVIDrivers86Msi";

        /// <summary>
        /// Genesys IVI drivers (x64) package name.
        /// </summary>
        public const string GenesysIVIDrivers64MsiPackageName = "GenesysIVIDrivers64Msi";

        /// <summary>
        /// ZPlus IVI drivers package name.
        /// </summary>
        public const string ZPlusIVIDriversMsiPackageName = "ZPlusIVIDriversMsi";

        /// <summary>
        /// LabVIEW Genesys Plus driver package name.
        /// </summary>
        public const string LabViewGenesysPlusDriverMSIPackageName = "LabViewGenesysPlusDriverMSI";

        /// <summary>
        /// LabVIEW ZPlus driver package name.
        /// </summary>
        public const string LabViewZPlusDriverMSIPackageName = "LabViewZPlusDriverMSI";

        /// <summary>
        /// LabVIEW Genesys IEEE driver package name.
        /// </summary>
        public const string LabViewGenesysIEEEDriverMSIPackageName = "LabViewGenesysIEEEDriverMSI";

        /// <summary>
        /// LabVIEW Genesys LAN driver package name.
        /// </summary>
        public const string LabViewGenesysLANDriverMSIPackageName = "LabViewGenesysLANDriverMSI";

        /// <summary>
        /// LabVIEW Genesys Serial driver package name.
        /// </summary>
        public const string LabViewGenesysSerialDriverMSIPackageName = "LabViewGenesysSerialDriverMSI";

        /// <summary>
        /// LabVIEW drivers package name.
        /// </summary>
        [Obsolete]
        public const string LabViewDriverMSIPackageName = "LabViewDriverMSI";

        /// <summary>
        /// WinPcap packages package name.
        /// </summary>
        public const string WinPcapPackagesExePackageName = "WinPcapPackagesExe";

        /// <summary>
        /// USB drivers (x86) package name.
        /// </summary>
        public const string USBDrivers86MsiPackageName = "USBDrivers86Msi";

        /// <summary>
        /// USB drivers (x64) package name.
        /// </summary>
        public const string USBDrivers64MsiPackageName = "USBDrivers64Msi";

        #endregion Package Names

        /// <summary>
        /// Converts a feature command string value to a <see cref="EFeature"/>.
        /// </summary>
        /// <param name="ePackage">The specified product package.</param>
        /// <param name="featureCommand">Specifies the feature command as a string.</param>
        /// <returns>
        /// The <see cref="EFeature"/> that is associated with the
        /// specified feature command string value.
        /// </returns>
        public static EFeature FeatureCommandAsEFeature(
            EPackage ePackage,
            string featureCommand)
        {
            // The package picks a branch first, and only that branch's commands are compared. For
            // example, "DocFeature" yields GenesysIVIDriverx64DocFeature under
            // GenesysIVIDrivers64Msi but ZPlusIVIDriverDocFeature under ZPlusIVIDriversMsi. When
            // nothing matches, each branch ends with break, so unmatched commands reach the
            // exception after the switch. So do packages with no case here, such as
            // IviSharedComponentsExe and WinPcapPackagesExe.
            switch (ePackage)
            {
                // Reached for the package named "DocumentsMSI", which PackageNameAsEPackage maps
                // to GuidesMSI. "ProgramMenuShortcutsFeature" is accepted by many branches, and
                // each returns its own shortcut feature, so the same string gives a different
                // EFeature per package.
                case EPackage.GuidesMSI:
                    // Within any one branch the compared constants all hold distinct values, so
                    // the order of these tests does not change any result.
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.GuideProgramMenuShortcut;
                    }
                    else if (featureCommand == VirtualControlPanelHelpFeatureCommand)
                    {
                        // VirtualControlPanelHelpFeatureCommand holds "GuideFeature", and that
                        // string value is what is compared here, whatever the constant is called.
                        return EFeature.InstallApplicationGuide;
                    }
                    else if (featureCommand == VirtualControlPanelCHMFeatureCommand)
                    {
                        return EFeature.VirtualControlPanelCHM;
                    }
                    else if (featureCommand == VirtualControlPanelPDFCHMFeatureCommand)
                    {
                        // The command "ApplicationGuideFeature" comes from a constant marked
                        // Obsolete, yet it still resolves, here to ApplicationGuideManual.
                        return EFeature.ApplicationGuideManual;
                    }
                    break;
                // The five versioned ESI branches share one pattern: the common shortcut command
                // plus a command whose value embeds the version. For example,
                // "CMPG_ECAT_ESI_2_012xmlFeature" is accepted only under EtherCATFile2_012MSI, and
                // one version's command under another version's package throws.
                case EPackage.EtherCATFile2_008MSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_008ProgramMenuShorcut;
                    }
                    else if (featureCommand == ESIFile2_008FeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_008;
                    }
                    break;
                case EPackage.EtherCATFile2_012MSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_012ProgramMenuShorcut;
                    }
                    else if (featureCommand == ESIFile2_012FeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_012;
                    }
                    break;
                case EPackage.EtherCATFile2_016MSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_016ProgramMenuShorcut;
                    }
                    else if (featureCommand == ESIFile2_016FeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_016;
                    }
                    break;
                case EPackage.EtherCATFile2_017MSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_017ProgramMenuShorcut;
                    }
                    else if (featureCommand == ESIFile2_017FeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_017;
                    }
                    break;
                case EPackage.EtherCATFile2_018MSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_018ProgramMenuShorcut;
                    }
                    else if (featureCommand == ESIFile2_018FeatureCommand)
                    {
                        return EFeature.EtherCATESIFile2_018;
                    }
                    break;
                // Six commands are recognised for this package. The three interface commands are
                // compared against constants marked Obsolete, but they still map to IEEEInterface,
                // EtherCATInterface and ModbusInterface. Removing those constants would change
                // what this branch accepts.
                case EPackage.VirtualControlPanelMsi:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.VirtualControlPanelProgramMenuShorcut;
                    }
                    else if (featureCommand == DesktopShortcutsFeatureCommand)
                    {
                        return EFeature.VirtualControlPanelDesktopShorcut;
                    }
                    else if (featureCommand == VirtualControlPanelFeatureCommand)
                    {
                        return EFeature.VirtualControlPanel;
                    }
                    else if (featureCommand == VirtualControlPanelIEEEFeatureCommand)
                    {
                        return EFeature.IEEEInterface;
                    }
                    else if (featureCommand == VirtualControlPanelEtherCATFeatureCommand)
                    {
                        return EFeature.EtherCATInterface;
                    }
                    else if (featureCommand == VirtualControlPanelModbusFeatureCommand)
                    {
                        return EFeature.ModbusInterface;
                    }
                    break;
                // The four Genesys IVI driver branches compare the same three strings:
                // "MainFeature", "DocFeature" and "SourceFeature". Only the package decides which
                // architecture-specific feature comes back.
                case EPackage.GenesysPlusIVIDrivers64Msi:
                    if (featureCommand == IVIDriversCoreMainFeatureCommand)
                    {
                        return EFeature.GenesysPlusIVIDriverx64MainFeature;
                    }
                    else if (featureCommand == IVIDriverDocFeatureCommand)
                    {
                        return EFeature.GenesysPlusIVIDriverx64DocFeature;
                    }
                    else if (featureCommand == IVIDriverSourceFeatureCommand)
                    {
                        return EFeature.GenesysPlusIVIDriverx64SourceFeature;
                    }
                    break;
                case EPackage.GenesysPlusIVIDrivers86Msi:
                    if (featureCommand == IVIDriversCoreMainFeatureCommand)
                    {
                        return EFeature.GenesysPlusIVIDriverx86MainFeature;
                    }
                    else if (featureCommand == IVIDriverDocFeatureCommand)
                    {
                        return EFeature.GenesysPlusIVIDriverx86DocFeature;
                    }
                    else if (featureCommand == IVIDriverSourceFeatureCommand)
                    {
                        return EFeature.GenesysPlusIVIDriverx86SourceFeature;
                    }
                    break;
                case EPackage.GenesysIVIDrivers64Msi:
                    if (featureCommand == IVIDriversCoreMainFeatureCommand)
                    {
                        return EFeature.GenesysIVIDriverx64MainFeature;
                    }
                    else if (featureCommand == IVIDriverDocFeatureCommand)
                    {
                        return EFeature.GenesysIVIDriverx64DocFeature;
                    }
                    else if (featureCommand == IVIDriverSourceFeatureCommand)
                    {
                        return EFeature.GenesysIVIDriverx64SourceFeature;
                    }
                    break;
                case EPackage.GenesysIVIDrivers86Msi:
                    if (featureCommand == IVIDriversCoreMainFeatureCommand)
                    {
                        return EFeature.GenesysIVIDriverx86MainFeature;
                    }
                    else if (featureCommand == IVIDriverDocFeatureCommand)
                    {
                        return EFeature.GenesysIVIDriverx86DocFeature;
                    }
                    else if (featureCommand == IVIDriverSourceFeatureCommand)
                    {
                        return EFeature.GenesysIVIDriverx86SourceFeature;
                    }
                    break;
                // Only the doc and main commands are handled for this package. "SourceFeature"
                // here falls through to the exception, unlike in the four Genesys IVI branches
                // above.
                case EPackage.ZPlusIVIDriversMsi:
                    if (featureCommand == IVIDriverDocFeatureCommand)
                    {
                        return EFeature.ZPlusIVIDriverDocFeature;
                    }
                    else if (featureCommand == IVIDriversCoreMainFeatureCommand)
                    {
                        return EFeature.ZPlusIVIDriverMainFeature;
                    }
                    break;
                // Each single-driver package branch from here through LabViewZPlusDriverMSI
                // accepts the shortcut command and its own singular "...LabViewFeature" string.
                // The plural "...LabViewFeatures" strings are matched only under LabViewDriverMSI.
                case EPackage.LabViewGenesysPlusDriverMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.LabVIEWGenesysPlusDriversProgramMenuShorcut;
                    }
                    else if (featureCommand == GenesysPlusLabViewFeatureCommand)
                    {
                        return EFeature.GenesysPlusLabVIEWDrivers;
                    }
                    break;
                case EPackage.LabViewGenesysIEEEDriverMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.LabVIEWGenesysIEEEDriversProgramMenuShorcut;
                    }
                    else if (featureCommand == GenesysIEEELabViewFeatureCommand)
                    {
                        return EFeature.GenesysIEEELabVIEWDrivers;
                    }
                    break;
                case EPackage.LabViewGenesysLANDriverMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.LabVIEWGenesysLANDriversProgramMenuShorcut;
                    }
                    else if (featureCommand == GenesysLANLabViewFeatureCommand)
                    {
                        return EFeature.GenesysLANLabVIEWDrivers;
                    }
                    break;
                case EPackage.LabViewGenesysSerialDriverMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.LabVIEWGenesysSerialDriversProgramMenuShorcut;
                    }
                    else if (featureCommand == GenesysSerialLabViewFeatureCommand)
                    {
                        return EFeature.GenesysSerialLabVIEWDrivers;
                    }
                    break;
                case EPackage.LabViewZPlusDriverMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.LabVIEWZPlusDriversProgramMenuShorcut;
                    }
                    else if (featureCommand == ZPlusLabViewFeatureCommand)
                    {
                        return EFeature.ZPlusLabVIEWDrivers;
                    }
                    break;
                // The USB branches have no shortcut command. Each accepts only its own
                // architecture's USBDrivers command and otherwise throws.
                case EPackage.USBDrivers86MSI:
                    if (featureCommand == USBDriversx86FeatureCommand)
                        return EFeature.USBCommonDriverx86;
                    break;
                case EPackage.USBDrivers64MSI:
                    if (featureCommand == USBDriversx64FeatureCommand)
                        return EFeature.USBCommonDriverx64;
                    break;
                // Handles the unversioned ESI package. Its command "EtherCATSlaveFileFeature" does
                // not follow the versioned CMPG_ECAT_ESI pattern, and both the command and the
                // package name are marked Obsolete yet still resolve.
                case EPackage.EtherCATFileMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.EtherCATESIFileProgramMenuShorcut;
                    }
                    else if (featureCommand == ESIFileFeatureCommand)
                    {
                        return EFeature.EtherCATESIFile;
                    }
                    break;
                // The combined driver package maps its plural commands onto the same EFeature
                // values that the single-driver packages return. For example,
                // "ZPlusLabViewFeatures" here and "ZPlusLabViewFeature" under
                // LabViewZPlusDriverMSI both yield ZPlusLabVIEWDrivers, so the result alone does
                // not show which package supplied it.
                case EPackage.LabViewDriverMSI:
                    if (featureCommand == ProgramMenuShortcutsFeatureCommand)
                    {
                        return EFeature.LabVIEWDriversProgramMenuShorcut;
                    }
                    else if (featureCommand == ZPlusLabViewFeaturesCommand)
                    {
                        return EFeature.ZPlusLabVIEWDrivers;
                    }
                    else if (featureCommand == GenesysSerialLabViewFeaturesCommand)
                    {
                        return EFeature.GenesysSerialLabVIEWDrivers;
                    }
                    else if (featureCommand == GenesysIEEELabViewFeaturesCommand)
                    {
                        return EFeature.GenesysIEEELabVIEWDrivers;
                    }
                    else if (featureCommand == GenesysLANLabViewFeaturesCommand)
                    {
                        return EFeature.GenesysLANLabVIEWDrivers;
                    }
                    else if (featureCommand == GenesysPlusLabViewFeaturesCommand)
                    {
                        return EFeature.GenesysPlusLabVIEWDrivers;
                    }
                    break;
            }

            // A null command equals no constant, so it also lands here, and the message ends right
            // after the colon because concatenating null adds nothing. The message names the
            // command but not the package, so the same text can come from any branch.
            throw new Exception("Failed to retrieve EFeature from feature command string: " + featureCommand);
        }

        /// <summary>
        /// Converts a package name string value to a <see cref="EPackage"/>.
        /// </summary>
        /// <param name="packageNameString">Specifies the package name as a string.</param>
        /// <returns>
        /// The <see cref="EPackage"/> that is associated with the
        /// specified package name string value.
        /// </returns>
        public static EPackage PackageNameAsEPackage(
            string packageNameString)
        {
            // A null name skips the lookup and goes straight to the exception at the end, so no
            // character is ever read from it.
            if (packageNameString != null)
            {
                int i = packageNameString.Length;

                // The dispatch has two levels. The length narrows the candidates, then one
                // character position that differs among names of that length picks a single
                // constant, and a full equality test confirms it. The character check is only a
                // filter: a wrong string of the right length and character still fails the final
                // comparison. A new package name needs a length case and an index that still
                // separates it from every existing name of that length.
                switch (i)
                {
                    // Length 20 covers the five "EtherCATFile2_0xxMSI" names. Index 16 is the last
                    // version digit: "EtherCATFile2_012MSI" has '2' there, "EtherCATFile2_016MSI"
                    // has '6' and "EtherCATFile2_017MSI" has '7'.
                    case 20:
                        // Reading index 16 cannot go out of range, because this case runs only for
                        // 20-character strings. The same holds for every indexed read below: 17
                        // under 22, 21 under 26, 0 under 18, 10 under 15 and 14 under 27.
                        switch (packageNameString[16])
                        {
                            case '2':
                                if (packageNameString == EtherCATFile2_012MSIPackageName)
                                {
                                    return EPackage.EtherCATFile2_012MSI;
                                }
                                break;
                            case '6':
                                if (packageNameString == EtherCATFile2_016MSIPackageName)
                                {
                                    return EPackage.EtherCATFile2_016MSI;
                                }
                                break;
                            case '7':
                                if (packageNameString == EtherCATFile2_017MSIPackageName)
                                {
                                    return EPackage.EtherCATFile2_017MSI;
                                }
                                break;
                            // Both "EtherCATFile2_008MSI" and "EtherCATFile2_018MSI" have '8' at
                            // index 16, so this one case tests the two names in turn.
                            case '8':
                                if (packageNameString == EtherCATFile2_008MSIPackageName)
                                {
                                    return EPackage.EtherCATFile2_008MSI;
                                }
                                else if (packageNameString == EtherCATFile2_018MSIPackageName)
                                {
                                    return EPackage.EtherCATFile2_018MSI;
                                }
                                break;
                        }
                        break;
                    // Length 22 holds four names. Index 17 is the architecture digit in
                    // "GenesysIVIDrivers64Msi" and "GenesysIVIDrivers86Msi". In
                    // "VirtualControlPanelMsi" it is the 'e' of "Panel", and in
                    // "IviSharedComponentsExe" it is the 't' of "Components".
                    case 22:
                        switch (packageNameString[17])
                        {
                            case '6':
                                if (packageNameString == GenesysIVIDrivers64MsiPackageName)
                                {
                                    return EPackage.GenesysIVIDrivers64Msi;
                                }
                                break;
                            case '8':
                                if (packageNameString == GenesysIVIDrivers86MsiPackageName)
                                {
                                    return EPackage.GenesysIVIDrivers86Msi;
                                }
                                break;
                            case 'e':
                                if (packageNameString == VirtualControlPanelMsiPackageName)
                                {
                                    return EPackage.VirtualControlPanelMsi;
                                }
                                break;
                            case 't':
                                if (packageNameString == IviSharedComponentsExePackageName)
                                {
                                    return EPackage.IviSharedComponentsExe;
                                }
                                break;
                        }
                        break;
                    // Length 26 holds three names. Index 21 is the architecture digit in
                    // "GenesysPlusIVIDrivers64Msi" and "GenesysPlusIVIDrivers86Msi", and the 'e'
                    // of "Driver" in "LabViewGenesysLANDriverMSI".
                    case 26:
                        switch (packageNameString[21])
                        {
                            case '6':
                                if (packageNameString == GenesysPlusIVIDrivers64MsiPackageName)
                                {
                                    return EPackage.GenesysPlusIVIDrivers64Msi;
                                }
                                break;
                            case '8':
                                if (packageNameString == GenesysPlusIVIDrivers86MsiPackageName)
                                {
                                    return EPackage.GenesysPlusIVIDrivers86Msi;
                                }
                                break;
                            case 'e':
                                if (packageNameString == LabViewGenesysLANDriverMSIPackageName)
                                {
                                    return EPackage.LabViewGenesysLANDriverMSI;
                                }
                                break;
                        }
                        break;
                    // The two 18-character names, "WinPcapPackagesExe" and "ZPlusIVIDriversMsi",
                    // already differ at index 0.
                    case 18:
                        switch (packageNameString[0])
                        {
                            case 'W':
                                if (packageNameString == WinPcapPackagesExePackageName)
                                {
                                    return EPackage.WinPcapPackagesExe;
                                }
                                break;
                            case 'Z':
                                if (packageNameString == ZPlusIVIDriversMsiPackageName)
                                {
                                    return EPackage.ZPlusIVIDriversMsi;
                                }
                                break;
                        }
                        break;
                    // Length 15 holds three names. Index 10 is the architecture digit of
                    // "USBDrivers64Msi" and "USBDrivers86Msi", and the 'l' of "File" in
                    // "EtherCATFileMSI".
                    case 15:
                        switch (packageNameString[10])
                        {
                            case '6':
                                if (packageNameString == USBDrivers64MsiPackageName)
                                {
                                    // The returned member is spelled USBDrivers64MSI while the
                                    // constant ends in "Msi". This member is the one the USB
                                    // branch of FeatureCommandAsEFeature switches on.
                                    return EPackage.USBDrivers64MSI;
                                }
                                break;
                            case '8':
                                if (packageNameString == USBDrivers86MsiPackageName)
                                {
                                    return EPackage.USBDrivers86MSI;
                                }
                                break;
                            case 'l':
                                if (packageNameString == EtherCATFileMSIPackageName)
                                {
                                    return EPackage.EtherCATFileMSI;
                                }
                                break;
                        }
                        break;
                    // Both 27-character names begin with "LabViewGenesys", which fills indices 0
                    // to 13. Index 14 is therefore the first letter after it: 'I' for the IEEE
                    // name and 'P' for the Plus name.
                    case 27:
                        switch (packageNameString[14])
                        {
                            case 'I':
                                if (packageNameString == LabViewGenesysIEEEDriverMSIPackageName)
                                {
                                    return EPackage.LabViewGenesysIEEEDriverMSI;
                                }
                                break;
                            case 'P':
                                if (packageNameString == LabViewGenesysPlusDriverMSIPackageName)
                                {
                                    return EPackage.LabViewGenesysPlusDriverMSI;
                                }
                                break;
                        }
                        break;
                    // Lengths 12, 21, 29 and 16 each belong to exactly one name, so the full
                    // comparison alone decides these cases.
                    case 12:
                        if (packageNameString == DocumentsMSIPackageName)
                        {
                            // The name "DocumentsMSI" resolves to EPackage.GuidesMSI, whose
                            // feature branch handles the guide and help commands.
                            return EPackage.GuidesMSI;
                        }
                        break;
                    case 21:
                        if (packageNameString == LabViewZPlusDriverMSIPackageName)
                        {
                            return EPackage.LabViewZPlusDriverMSI;
                        }
                        break;
                    case 29:
                        if (packageNameString == LabViewGenesysSerialDriverMSIPackageName)
                        {
                            return EPackage.LabViewGenesysSerialDriverMSI;
                        }
                        break;
                    // LabViewDriverMSIPackageName is marked Obsolete but still resolves here. This
                    // keeps the combined LabViewDriverMSI branch of FeatureCommandAsEFeature
                    // reachable from a package name.
                    case 16:
                        if (packageNameString == LabViewDriverMSIPackageName)
                        {
                            return EPackage.LabViewDriverMSI;
                        }
                        break;
                }
            }

            // Reached for null, for lengths with no case, and for strings that pass the length and
            // character checks but differ elsewhere. Matching is case-sensitive, so "documentsmsi"
            // also lands here.
            throw new Exception("Failed to retrieve EPackage from package name string: " + packageNameString);
        }
    }
}
