/*
 * Exercises each communication client against a local peer. A raw TcpListener stands in on port
 * 8003, a ModbusTestServer on port 502, and simulator clients run in process. Each test opens with
 * GetConnection, exchanges bytes with WriteData and ReadData, and closes with CloseConnection,
 * checking IsOpen around it. ReadData takes its request through the ref array and replaces that
 * array with the answer. Client keys come from a counter shared by all client types, which the
 * last test uses to check that a failed construction consumes no key.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VirtualControlPanel.Communications;
using VirtualControlPanel.Communications.Modbus;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class CommunicationsTests
    {
        /// <summary>
        /// Stream.ReadExactly blocks until count bytes have arrived and throws EndOfStreamException
        /// if the peer closes first.
        /// </summary>
        private static string ReadExactly(NetworkStream stream, int count)
        {
            var got = new byte[count];
            stream.ReadExactly(got);
            return Encoding.ASCII.GetString(got);
        }

        [Fact]
        public void TcpClientOpensWritesReadsFlushesKeepsAliveAndCloses()
        {
            var listener = new TcpListener(IPAddress.Loopback, 8003);
            listener.Start();
            try
            {
                // Only a host is given, and the test listener sits on port 8003, so the client is
                // expected to connect there.
                var client = new TCPClient("127.0.0.1");
                Assert.True(client.GetConnection());
                // The connection is accepted after GetConnection returns, because the connect
                // completes against the listener's backlog.
                using var peer = listener.AcceptTcpClient();
                var peerStream = peer.GetStream();

                Assert.True(client.WriteData(Encoding.ASCII.GetBytes("Q1\n")));
                Assert.Equal("Q1\n", ReadExactly(peerStream, 3));

                var answer = Identity.GenesysPlusDC() + "\n";
                peerStream.Write(Encoding.ASCII.GetBytes(answer));
                // Polling GetByteToRead for up to 2 seconds waits until the whole answer has
                // arrived, so ReadData sees all of it in one call.
                Assert.True(SpinWait.SpinUntil(() => client.GetByteToRead() == answer.Length, 2000));
                var reply = new byte[answer.Length];
                Assert.True(client.ReadData(ref reply));
                Assert.Equal(answer, Encoding.ASCII.GetString(reply));

                // These five bytes are never read. FlushData must discard them, leaving nothing
                // pending.
                peerStream.Write(Encoding.ASCII.GetBytes("stale"));
                Assert.True(SpinWait.SpinUntil(() => client.GetByteToRead() == 5, 2000));
                client.FlushData();
                Assert.Equal(0, client.GetByteToRead());

                // The TCP keep-alive sends its bytes to the device as an ordinary command.
                Assert.True(client.KeepAlive(Encoding.ASCII.GetBytes("K\n")));
                Assert.Equal("K\n", ReadExactly(peerStream, 2));

                Assert.True(client.IsOpen());
                Assert.True(client.CloseConnection());
                Assert.False(client.IsOpen());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ModbusClientWritesAndReadsRegistersInTheHelpersTextForm()
        {
            using var server = new ModbusTestServer(200, 502);
            var client = new ModbusClient("127.0.0.1");
            Assert.True(client.GetConnection());
            Assert.True(client.IsOpen());

            // Two registers for a 32-bit value, then one register on its own.
            Assert.True(client.WriteData(Encoding.ASCII.GetBytes(ModbusHelper.CreateWriteMessageStructure("10", ModbusHelper.ConvertIntParameterToString("70000"), "2"))));
            Assert.True(client.WriteData(Encoding.ASCII.GetBytes(ModbusHelper.CreateWriteMessageStructure("12", "42"))));
            var reply = Encoding.ASCII.GetBytes(ModbusHelper.CreateReadMessageStructure("10", "3"));
            Assert.True(client.ReadData(ref reply));
            var registers = ModbusHelper.ParseRegisterStrArray(Encoding.ASCII.GetString(reply));
            // The two registers are joined with "~", which is the form ConvertRegisterToUint32
            // takes.
            Assert.Equal("70000", ModbusHelper.ConvertRegisterToUint32(registers[0] + "~" + registers[1]));
            Assert.Equal("42", registers[2]);

            // More than 63 registers go out and come back in several requests.
            var values = Enumerable.Range(1, 70).Select(v => v.ToString()).ToArray();
            Assert.True(client.WriteData(Encoding.ASCII.GetBytes(ModbusHelper.CreateWriteMessageStructure("100", ModbusHelper.CreateParameterFromValues(values), "70"))));
            reply = Encoding.ASCII.GetBytes(ModbusHelper.CreateReadMessageStructure("100", "70"));
            Assert.True(client.ReadData(ref reply));
            Assert.Equal(values, ModbusHelper.ParseRegisterStrArray(Encoding.ASCII.GetString(reply)));

            // An address the device refuses reads as no data.
            reply = Encoding.ASCII.GetBytes(ModbusHelper.CreateReadMessageStructure("199", "5"));
            // A refused read still counts as a successful exchange, but the reply array comes back
            // null.
            Assert.True(client.ReadData(ref reply));
            Assert.Null(reply);
            // A register the device refuses is reported as a failed write.
            Assert.False(client.WriteData(Encoding.ASCII.GetBytes(ModbusHelper.CreateWriteMessageStructure("250", "42"))));

            Assert.True(client.CloseConnection());
            Assert.False(client.IsOpen());
        }

        [Fact]
        public void SimulatorClientsAnswerOnTheirOwnKeys()
        {
            string identity = Identity.GenesysPlusDC();
            // Every answer ends in the simulator's terminator, taken from its table.
            string answered = identity + Localization.StringTable.StringSlot2();
            // Two clients with the same identity still get different keys.
            var first = new SimulatorClient(identity);
            var second = new SimulatorClient(identity);
            Assert.NotEqual(first.ClientKey, second.ClientKey);
            Assert.True(first.GetConnection());
            Assert.True(second.GetConnection());

            // The setting-name query of the DC model (CurveFitter.SettingNameTag) answers the identity.
            Assert.True(first.WriteData(Encoding.ASCII.GetBytes(Localization.StringTable.StringSlot58() + "\n")));
            Assert.True(SpinWait.SpinUntil(() => first.GetByteToRead() > 0, 5000));
            // An empty array goes in, and ReadData replaces it with the answer of whatever length
            // arrived.
            var answer = new byte[0];
            Assert.True(first.ReadData(ref answer));
            Assert.Equal(answered, Encoding.ASCII.GetString(answer));
            // Nothing waits for the second client, so answers go only to the client that sent the
            // query.
            Assert.Equal(0, second.GetByteToRead());

            // Closing the first client leaves the second one working.
            Assert.True(first.CloseConnection());
            Assert.True(second.WriteData(Encoding.ASCII.GetBytes(Localization.StringTable.StringSlot58() + "\n")));
            Assert.True(SpinWait.SpinUntil(() => second.GetByteToRead() > 0, 5000));
            Assert.True(second.ReadData(ref answer));
            Assert.Equal(answered, Encoding.ASCII.GetString(answer));
            Assert.True(second.CloseConnection());
        }

        [Fact]
        public void FailedOpensReportFalseOrThrowWithoutKeepingASession()
        {
            // Nothing listens on the TCP or Modbus port: the connect fails and is reported, not thrown.
            var tcp = new TCPClient("127.0.0.1");
            // The TCP listener from the first test is stopped by now, and tests never run in
            // parallel.
            Assert.False(tcp.GetConnection());
            Assert.False(tcp.IsOpen());
            var modbus = new ModbusClient("127.0.0.1");
            Assert.False(modbus.GetConnection());

            // A session that cannot be built makes the registry log and rethrow; no key is used up.
            var before = int.Parse(new TCPClient("127.0.0.1").ClientKey);
            // A fresh Guid in the adapter name ensures no real adapter matches.
            Assert.ThrowsAny<Exception>(() => new EtherCATClient("no such adapter " + Guid.NewGuid()));
            Assert.Equal(before + 1, int.Parse(new TCPClient("127.0.0.1").ClientKey));
        }
    }
}
