/*
 * Forwards raw byte reads and writes, flushing and access acquire or release to the client, which
 * it keeps typed as BaseClient.
 */
using VirtualControlPanel.Communications.Interfaces;
using VirtualControlPanel.Communications.PublicClients;

namespace VirtualControlPanel.DeviceAccess
{
    public class IOAccess : IIOAccess
    {
        private readonly BaseClient _client;

        public IOAccess(IClient client)
        {
            _client = client as BaseClient;
        }

        public void FlushData() => _client.FlushData();

        public int GetByteToRead() => _client.GetByteToRead();

        /// <summary>
        /// Passed by ref so the client may replace the buffer array.
        /// </summary>
        public bool ReadData(ref byte[] buffer) => _client.ReadData(ref buffer);

        public bool WriteData(byte[] command) => _client.WriteData(command);
        public bool AcquireAccess() => _client.AcquireAccess();
        /// <summary>
        /// Pairs with AcquireAccess and forwards to the client's LostAccess.
        /// </summary>
        public void LossAccess() => _client.LostAccess();
    }

}
