/*
 * Identifies packages by type and serves as the key of package dictionaries such as
 * IDetector.AvailablePackagesDict and IExecutor.ExecutedPackages. Values are implicit, starting at
 * GuidesMSI = 0. The two Obsolete members still occupy 21 and 22, so NILOVISA is 23 and
 * Conflict3rdPartyValidation is 36. Inserting a member anywhere shifts every value after it.
 */
using System;

namespace PackageManager.Installer.Enums
{
    public enum EPackage
    {
        GuidesMSI,
        EtherCATFile2_008MSI,
        EtherCATFile2_012MSI,
        EtherCATFile2_016MSI,
        EtherCATFile2_017MSI,
        EtherCATFile2_018MSI,
        VirtualControlPanelMsi,
        IviSharedComponentsExe,
        GenesysPlusIVIDrivers64Msi,
        GenesysPlusIVIDrivers86Msi,
        GenesysIVIDrivers64Msi,
        GenesysIVIDrivers86Msi,
        ZPlusIVIDriversMsi,
        LabViewGenesysSerialDriverMSI,
        LabViewGenesysIEEEDriverMSI,
        LabViewGenesysLANDriverMSI,
        LabViewGenesysPlusDriverMSI,
        LabViewZPlusDriverMSI,
        WinPcapPackagesExe,

        /// <summary>
        /// The USB drivers are split by architecture: USBDrivers86MSI is 19 and USBDrivers64MSI is
        /// 20.
        /// </summary>
        USBDrivers86MSI,
        USBDrivers64MSI,
        [Obsolete]
        EtherCATFileMSI,

        [Obsolete]
        LabViewDriverMSI,

        // Named by 001's version table and progress view; this bundle carries none of them.
        NILOVISA,
        VN4L_Driver,
        IVI_OPTIONS_X00X,
        IVI_OPTIONS_X01X,
        IVI_OPTIONS_X02X,
        IVI_OPTIONS_IT4000,
        IVI_OPTIONS_IT7600,
        UNH_DOCUMENTATIONS,
        SOCKET_SERVER_DRIVER_X000,
        SOCKET_SERVER_DRIVER_X01X,
        UNH_EA_COMMON,
        UNH_EA_DOCUMENTATIONS,
        XDPHARAGON_GUI,
        Conflict3rdPartyValidation,
    }
}
