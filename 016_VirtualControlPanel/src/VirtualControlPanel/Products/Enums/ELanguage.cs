namespace VirtualControlPanel.Products.Enums
{
    /// <summary>
    /// Each fixed-language device pins one of these values: GPIB, LAN and Simulator use SCPI,
    /// Modbus uses Registers and EtherCAT uses SDOPDO.
    /// </summary>
    public enum ELanguage
    {
        SCPI,
        GEN,
        Registers,
        SDOPDO,
        /// <summary>
        /// The GEN language variant of custom devices, opened with its own start-up (015 PowerSupplyAccess).
        /// </summary>
        GENCustom
    }
}
