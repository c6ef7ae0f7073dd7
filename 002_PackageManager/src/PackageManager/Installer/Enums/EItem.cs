namespace PackageManager.Installer.Enums
{
    /// <summary>
    /// Top-level groups shown to the user; None matches no group.
    /// </summary>
    public enum EItem
    {
        VirtualControlPanel,
        LabViewDrivers,
        USBDrivers,
        IVIDrivers,
        EtherCATFiles,
        Guides,
        None,
        // Named by 001's views; no item of this bundle has them.
        PRIROVEXDriver,
        Utility,
        IVIComponentFactory,
        IVIOptions,
        IVINET,
        NILoVISA,
        NI_Visa,
    }
}
