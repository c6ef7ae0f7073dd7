/*
 * Raw byte I/O; ReadData takes its buffer by ref, so it may replace the array.
 */
namespace VirtualControlPanel.DeviceAccess
{
    public interface IIOAccess
    {   
        bool WriteData(byte[] command);

        bool ReadData(ref byte[] buffer);

        void FlushData();

        int GetByteToRead();

        bool AcquireAccess();

        void LossAccess();

    }
}
