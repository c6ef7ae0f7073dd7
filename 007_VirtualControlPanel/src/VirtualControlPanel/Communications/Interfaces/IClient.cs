/*
 * Declares the operations of a connection client: opening, writing bytes, reading into a ref
 * buffer, flushing, keep-alive, closing and checking state.
 */
namespace VirtualControlPanel.Communications.Interfaces
{
    public interface IClient 
    {
        bool WriteData(byte[] command);
        bool ReadData(ref byte[] buffer);
        bool GetConnection();
        void FlushData();
        bool CloseConnection();
        bool IsOpen();
        int GetByteToRead();
        bool KeepAlive(byte[] buffer);
    }    
}
