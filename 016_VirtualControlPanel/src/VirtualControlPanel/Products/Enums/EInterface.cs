/*
 * Lists the seven communication interfaces; values are implicit, 0 through 6.
 */
namespace VirtualControlPanel.Products.Enums
{
    public enum EInterface
    {
        LAN,
        USB,
        RS,
        GPIB,
        Modbus,
        EtherCAT,
        Simulator,
    }
}
