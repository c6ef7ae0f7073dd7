using System.Net.Sockets;

namespace Networking
{
    /// <summary>
    /// One read of a client: the bytes received and the stream to answer on.
    /// </summary>
    internal struct ReceivedData
    {
        public byte[] Data;
        public NetworkStream Stream;
    }
}
