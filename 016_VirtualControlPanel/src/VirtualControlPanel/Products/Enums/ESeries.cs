/*
 * Lists the product series; NONE is last, with implicit value 4.
 */
namespace VirtualControlPanel.Products.Enums
{
    public enum ESeries
    {
        Genesys,
        GenesysPlusDC,
        GenesysPlusAC,
        ZPlus,
        NONE,
    }
}
