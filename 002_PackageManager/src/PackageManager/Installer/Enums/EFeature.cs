/*
 * Lists the installable features: USB drivers, EtherCAT ESI files, VirtualControlPanel, LabVIEW
 * and IVI drivers, guides and their shortcuts. Members take implicit values in declaration order,
 * starting at USBCommonDriverx86 = 0. Adding or moving one member therefore renumbers every member
 * after it. Members marked Obsolete still hold their slots and values.
 */
using System;

namespace PackageManager.Installer.Enums
{
    public enum EFeature
    {
        USBCommonDriverx86,
        USBCommonDriverx64,
        EtherCATESIFile2_008,
        EtherCATESIFile2_008ProgramMenuShorcut,
        EtherCATESIFile2_012,
        EtherCATESIFile2_012ProgramMenuShorcut,
        EtherCATESIFile2_016,
        EtherCATESIFile2_016ProgramMenuShorcut,
        EtherCATESIFile2_017,
        EtherCATESIFile2_017ProgramMenuShorcut,
        EtherCATESIFile2_018,
        EtherCATESIFile2_018ProgramMenuShorcut,
        VirtualControlPanelDesktopShorcut,
        VirtualControlPanelProgramMenuShorcut,
        VirtualControlPanel,
        /// <summary>
        /// Obsolete members keep their numbers: EtherCATInterface is 15, ModbusInterface 16 and
        /// IEEEInterface 17, so LabVIEWGenesysPlusDriversProgramMenuShorcut below is 18. Any use of
        /// these three draws a compiler warning.
        /// </summary>
        [Obsolete]
        EtherCATInterface,
        [Obsolete]
        ModbusInterface,
        [Obsolete]
        IEEEInterface,
        LabVIEWGenesysPlusDriversProgramMenuShorcut,
        LabVIEWGenesysIEEEDriversProgramMenuShorcut,
        LabVIEWGenesysLANDriversProgramMenuShorcut,
        LabVIEWGenesysSerialDriversProgramMenuShorcut,
        LabVIEWZPlusDriversProgramMenuShorcut,
        GenesysPlusLabVIEWDrivers,
        GenesysIEEELabVIEWDrivers,
        GenesysLANLabVIEWDrivers,
        GenesysSerialLabVIEWDrivers,
        ZPlusLabVIEWDrivers,
        /// <summary>
        /// IVI driver features come in x64 and x86 pairs for each of Main, Doc and Source. The
        /// ZPlus entries carry no architecture in their names.
        /// </summary>
        GenesysPlusIVIDriverx64MainFeature,
        GenesysPlusIVIDriverx86MainFeature,
        GenesysPlusIVIDriverx64DocFeature,
        GenesysPlusIVIDriverx86DocFeature,
        GenesysPlusIVIDriverx64SourceFeature,
        GenesysPlusIVIDriverx86SourceFeature,
        GenesysIVIDriverx64MainFeature,
        GenesysIVIDriverx86MainFeature,
        GenesysIVIDriverx64DocFeature,
        GenesysIVIDriverx86DocFeature,
        GenesysIVIDriverx64SourceFeature,
        GenesysIVIDriverx86SourceFeature,
        ZPlusIVIDriverDocFeature,
        ZPlusIVIDriverMainFeature,
        InstallApplicationGuide,
        GuideProgramMenuShortcut,
        /// <summary>
        /// The five members from here to the end are all Obsolete and hold values 44 to 48. A
        /// member appended after them would take 49.
        /// </summary>
        [Obsolete]
        ApplicationGuideManual,
        [Obsolete]
        VirtualControlPanelCHM,
        [Obsolete]
        EtherCATESIFile,
        [Obsolete]
        EtherCATESIFileProgramMenuShorcut,
        [Obsolete]
        LabVIEWDriversProgramMenuShorcut,
    }
}
