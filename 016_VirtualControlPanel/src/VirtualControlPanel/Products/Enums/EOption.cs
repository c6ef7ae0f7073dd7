/*
 * Lists sixteen option flags covering series, interfaces, languages and other features; values are
 * implicit, starting at zero.
 */
namespace VirtualControlPanel.Products.Enums
{
    public enum EOption
    {
        Genesys,
        GenesysPlus,
        ZPlus,
        LAN,
        RS,
        USB,
        EtherCAT,
        Modbus,
        IEEE,
        SCPI,
        GEN,
        Registers,
        SDOPDO,
        VXI,
        mDNS,
        ARP,
    }
}
