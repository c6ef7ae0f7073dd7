using System;

namespace PackageManager.Installer.Enums
{
    /// <summary>
    /// Every package the bundle may carry, including helper executables.
    /// </summary>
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

        USBDrivers86MSI,
        USBDrivers64MSI,
        /// <summary>
        /// Kept so installed obsolete packages can still be identified and removed.
        /// </summary>
        [Obsolete]
        EtherCATFileMSI,

        [Obsolete]
        LabViewDriverMSI,
    }
}
