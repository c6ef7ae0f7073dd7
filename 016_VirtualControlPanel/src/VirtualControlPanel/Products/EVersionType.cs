/*
 * Enumerates ten version kinds: main firmware entries, GenesysPlus component entries and five
 * optional entries.
 */
namespace VirtualControlPanel.Products
{
    public enum EVersionType
    {
        GenesysMainFirmware,
        ZPlusMainFirmware,
        GenesysPlusMasterControl,
        GenesysPlusDisplay,
        GenesysPlusInterafce,
        LANOptional,
        IEEEOptional,
        EtherCATOptional,
        ModbusOptional,
        FirmwareOptional,
    }
}
