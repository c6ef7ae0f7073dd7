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
    }
}
