/*
 * Each member's value equals its rate, so casting to int gives the rate number BaudRateHelper
 * compares.
 */
namespace VirtualControlPanel.Products.Enums
{
    public enum EBaudRate
    {
        Bd1200 = 1200,
        Bd2400 = 2400,
        Bd4800 = 4800,
        Bd9600 = 9600,
        Bd19200 = 19200,
        Bd38400 = 38400,
        Bd57600 = 57600,
        Bd115200 = 115200,
    }
}
