/*
 * Declares setting and reading a baud rate as an int.
 */
namespace VirtualControlPanel.Communications.Interfaces
{
    public interface IRSClient
    { 
        void SetBaudRate(int BaudRate);
        int GetBaudRate();
    }
}
