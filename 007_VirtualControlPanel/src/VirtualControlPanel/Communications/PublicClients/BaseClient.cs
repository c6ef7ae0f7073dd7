using System.Threading;
using App.Connections;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.Communications.PublicClients
{
    /// <summary>
    /// Every operation forwards ClientKey to the static registry, so a subclass must set ClientKey
    /// in its constructor before any of these are used.
    /// </summary>
    public abstract class BaseClient : IClient
    {
        #region Properties
        /// <summary>
        /// Each instance has its own mutex, so AcquireAccess serializes callers of this client
        /// only, not different clients that share a port.
        /// </summary>
        private Mutex MyMutex;
        public string ClientKey { get; protected set; }

        #endregion

        public BaseClient()
        {
            MyMutex = new Mutex();
        }

        #region PublicMethod

        public bool CloseConnection()
        {
            // Closing does not remove the registry entry, and the session stays reachable by key
            // until the finalizer calls ReleaseClient.
            return ClientRegistry.CloseClient(ClientKey);
        }


        public virtual void FlushData()
        {
            ClientRegistry.FlushClient(ClientKey);
        }

        /// <summary>
        /// Get the size of received data from client
        /// </summary>
        public virtual int GetByteToRead()
        {
            // Returns 0 both for an unknown key and for an empty buffer.
            return ClientRegistry.GetBytesToRead(ClientKey);
        }
        /// <summary>
        /// Get connection status
        /// </summary>
        public virtual bool GetConnection()
        {
            return ClientRegistry.GetConnectionState(ClientKey);
        }

        /// <summary>
        /// Get connection status is open or close
        /// </summary>
        public virtual bool IsOpen()
        {
            return ClientRegistry.IsClientOpen(ClientKey);
        }

        /// <summary>
        /// use this method to read any data command to DUT via selected Communication interface
        ///from the incoming data buffer to  destination buffer
        /// </summary>
        /// <param name="buffer">destination buffer where to start copying data</param>
        /// <returns>TRUE for passed, false for data not available</returns>
        public virtual bool ReadData(ref byte[] buffer)
        {
            // True only means the session existed and did not throw; it says nothing about how
            // many bytes arrived.
            return ClientRegistry.ReadPayload(ref buffer, ClientKey);
        }

        /// <summary>
        ///use this method to Send any data command  to DUT via selected Communication interface
        ///from the given buffer to the outgoing communication buffer
        /// </summary>
        /// <param name="command">source buffer from where to start copying from</param>
        /// <returns> return Boolean</returns>
        public virtual bool WriteData(byte[] command)
        {
            // True only means the session existed and WriteData did not throw; the session's own
            // result is not checked.
            return ClientRegistry.WritePayload(command, ClientKey);
        }

        /// <summary>
        ///send Keep Alive Query  to DUT via selected communication interface
        /// </summary>
        public virtual bool KeepAlive(byte[] buffer)
        {
            // Unlike the read and write calls, this returns the session's own result.
            return ClientRegistry.SendKeepAlive(buffer, ClientKey);
        }

        /// <summary>
        /// call this when you want to call any function wothout waiting till the last function return
        /// </summary>
        public virtual bool AcquireAccess()
        {
            // Mutex is thread-affine: the thread that acquired it must be the one to call
            // LostAccess, or ReleaseMutex throws. The same thread can acquire it more than once,
            // but must release it once per acquire.
            return MyMutex.WaitOne();
        }

        /// <summary>
        /// call this when finished the operation it will open the way for other funnction to run
        /// </summary>
        public virtual void LostAccess()
        {
            // Throws ApplicationException if the calling thread does not own the mutex.
            MyMutex.ReleaseMutex();
        }

        #endregion

    }
}
