/*
 * Runs Tcp against a plain TcpListener on loopback port 8003, the port the Tcp connection reaches
 * when it is given only a host. One test checks a full connect, write, read and close cycle. The
 * other checks that ReadData fills the whole buffer even when the reply arrives in two pieces 200
 * ms apart. Each test stops its listener in finally, so the fixed port is free for the next user,
 * such as ScpiPeer.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VirtualControlPanel.Communications.TCP;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class TcpTests
    {
        // Flush, keep-alive and a failed connect reach Tcp through 007's TCPClient (CommunicationsTests).
        [Fact]
        public void ConnectsWritesReadsAndCloses()
        {
            var listener = new TcpListener(IPAddress.Loopback, 8003);
            listener.Start();
            try
            {
                var tcp = new Tcp("127.0.0.1");
                Assert.True(tcp.GetConnection());
                using var peer = listener.AcceptTcpClient();
                var peerStream = peer.GetStream();

                Assert.True(tcp.WriteData(Encoding.ASCII.GetBytes("IDN?\n")));
                var got = new byte[5];
                peerStream.ReadExactly(got);
                Assert.Equal("IDN?\n", Encoding.ASCII.GetString(got));

                peerStream.Write(Encoding.ASCII.GetBytes("OK\n"));
                // Waits up to 2000 ms until all three reply bytes are buffered, so that ReadData
                // is not called on a partial reply.
                Assert.True(SpinWait.SpinUntil(() => tcp.GetByteToRead() == 3, 2000));
                var reply = new byte[3];
                Assert.True(tcp.ReadData(ref reply));
                Assert.Equal("OK\n", Encoding.ASCII.GetString(reply));

                Assert.True(tcp.IsOpen());
                Assert.True(tcp.CloseConnection());
                Assert.False(tcp.IsOpen());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ReadDataWaitsForTheWholeReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 8003);
            listener.Start();
            try
            {
                var tcp = new Tcp("127.0.0.1");
                Assert.True(tcp.GetConnection());
                using var peer = listener.AcceptTcpClient();
                var peerStream = peer.GetStream();

                peerStream.Write(Encoding.ASCII.GetBytes("O"));
                var rest = Task.Run(() => { Thread.Sleep(200); peerStream.Write(Encoding.ASCII.GetBytes("K\n")); });
                var reply = new byte[3];
                Assert.True(tcp.ReadData(ref reply));
                Assert.Equal("OK\n", Encoding.ASCII.GetString(reply));
                // Joins the writer task before closing, so it does not write to a peer stream that
                // is being disposed.
                rest.Wait();
                Assert.True(tcp.CloseConnection());
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
