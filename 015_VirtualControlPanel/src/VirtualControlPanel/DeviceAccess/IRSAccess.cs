/*
 * Takes the baud rate as an int, whereas OpenRSConnection takes it as a string.
 */
namespace VirtualControlPanel.DeviceAccess
{
    public interface IRSAccess
    {
        void SetBaudRate(int BaudRate);
    }
}
