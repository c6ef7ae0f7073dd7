/*
 * GetVXIDic first calls FindCoreChannels, which sends one portmapper GETPORT datagram over UDP and
 * collects host-to-port replies for a fixed window. It then calls QueryIdentity on each host.
 * QueryIdentity opens TCP and runs create_link, device_write, device_read and destroy_link in that
 * order, each through Exchange, which frames the RPC and checks the reply header. Every call takes
 * a fresh transaction id from the shared counter _xid, and a reply is accepted only if it carries
 * that id. All words are big-endian XDR, built by Words and Opaque and parsed by XdrReader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using StringTable;

namespace VirtualControlPanel.VXI11
{
    /// <summary>
    /// Finds VXI-11 instruments: asks the ONC-RPC portmapper of every host on each local IPv4
    /// network (a broadcast on each interface's own broadcast address) for the port of the VXI-11
    /// core channel, then links to each host that answered, writes the identity query and reads the
    /// answer. Returns (identity answer, IP) pairs.
    /// </summary>
    internal class VXI11Resolver
    {
        /// <summary>
        /// The portmapper listens on port 111. The GETPORT call is program 100000, version 2,
        /// procedure 3, and asks for the port registered for TCP, protocol 6.
        /// </summary>
        private const int PortmapPort = 111;
        private const uint PortmapProgram = 100000, PortmapVersion = 2, PortmapGetPort = 3, ProtocolTcp = 6;
        private const uint CoreProgram = 0x0607AF, CoreVersion = 1;
        private const uint CreateLink = 10, DeviceWrite = 11, DeviceRead = 12, DestroyLink = 23;
        /// <summary>
        /// FlagEnd sets the END flag in device_write, so the instrument takes the written bytes as
        /// a complete message.
        /// </summary>
        private const uint FlagEnd = 8;
        /// <summary>
        /// ReplyWindow is how long, in milliseconds, broadcast replies are collected. IoTimeout is
        /// both the socket timeout in milliseconds and the io_timeout field sent to the instrument.
        /// </summary>
        private const int ReplyWindow = 1000, IoTimeout = 1000;

        /// <summary>
        /// Seeded from the tick count, which may be negative and wraps on the uint cast. Each call
        /// increments the counter, and uint arithmetic wraps silently at the maximum.
        /// </summary>
        private uint _xid = (uint)Environment.TickCount;

        public VXI11Resolver()
        {
        }

        /// <summary>
        /// onlyIdentify: the link to each host is used for the identity query alone.
        /// </summary>
        public Dictionary<string, string> GetVXIDic(bool onlyIdentify)
        {
            // Keyed by the identity string, so if two hosts answer with the same identity, only
            // the one processed later is kept, with its IP as the value.
            var found = new Dictionary<string, string>();
            foreach (var host in FindCoreChannels())
            {
                try
                {
                    string identity = QueryIdentity(host.Key, host.Value);
                    // QueryIdentity returns null when the connect times out or a call reports a
                    // non-zero error; those results and empty answers are both skipped.
                    if (!string.IsNullOrEmpty(identity))
                        found[identity] = host.Key.ToString();
                }
                catch (Exception)
                {
                    // A host that does not complete the exchange is left out.
                }
            }
            return found;
        }

        private IEnumerable<IPAddress> BroadcastAddresses()
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus != OperationalStatus.Down))
            {
                foreach (var unicast in nic.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily != AddressFamily.InterNetwork || unicast.IPv4Mask == null)
                        continue;
                    byte[] address = unicast.Address.GetAddressBytes();
                    byte[] mask = unicast.IPv4Mask.GetAddressBytes();
                    yield return new IPAddress(address.Select((b, i) => (byte)(b | ~mask[i])).ToArray());
                }
            }
        }

        /// <summary>
        /// Host address to core channel port, from the portmapper replies.
        /// </summary>
        private Dictionary<IPAddress, int> FindCoreChannels()
        {
            var hosts = new Dictionary<IPAddress, int>();
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                udp.EnableBroadcast = true;
                // The whole broadcast uses one xid, since every host answers the same call, and
                // each reply is checked against it.
                uint xid = ++_xid;
                byte[] call = Call(xid, PortmapProgram, PortmapVersion, PortmapGetPort, Words(CoreProgram, CoreVersion, ProtocolTcp, 0));
                // Distinct compares IPAddress values, so two interfaces on the same network send
                // only one datagram.
                foreach (var broadcast in BroadcastAddresses().Distinct())
                {
                    // A failed send on one address is skipped so the other broadcasts still go
                    // out.
                    try { udp.Send(call, call.Length, new IPEndPoint(broadcast, PortmapPort)); }
                    catch (SocketException) { }
                }

                DateTime end = DateTime.Now.AddMilliseconds(ReplyWindow);
                while (DateTime.Now < end)
                {
                    // The timeout shrinks to what is left of the window, with 300 ms left it is
                    // 300. It is never below 1, because a ReceiveTimeout of 0 means wait forever.
                    udp.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply;
                    // A receive timeout raises SocketException, which ends the collection early.
                    try { reply = udp.Receive(ref from); }
                    catch (SocketException) { break; }
                    var reader = new XdrReader(reply);
                    // After the accepted-reply header comes a single port word; 0 means the host
                    // has no core channel registered for TCP.
                    if (reader.ReadReply(xid) && reader.Remaining >= 4)
                    {
                        int port = (int)reader.ReadUInt();
                        if (port > 0)
                            hosts[from.Address] = port;
                    }
                }
            }
            return hosts;
        }

        private string QueryIdentity(IPAddress host, int port)
        {
            using (var tcp = new TcpClient())
            {
                // The connect waits at most IoTimeout; if it has not completed by then, null is
                // returned.
                if (!tcp.ConnectAsync(host, port).Wait(IoTimeout))
                    return null;
                tcp.ReceiveTimeout = IoTimeout;
                tcp.SendTimeout = IoTimeout;
                NetworkStream stream = tcp.GetStream();

                // The link asks for the device inst0. The three words before the name are client
                // id, lock-device false and lock timeout 0.
                byte[] device = Encoding.ASCII.GetBytes("inst0");
                XdrReader link = Exchange(stream, CreateLink, Concat(Words(0, 0, 0), Opaque(device)));
                // The first result word is the VXI-11 error code, and any non-zero value ends the
                // query; the link id follows it.
                if (link.ReadUInt() != 0)
                    return null;
                uint lid = link.ReadUInt();
                try
                {
                    byte[] query = Encoding.ASCII.GetBytes(EncodedStrings.CachedString1());
                    XdrReader written = Exchange(stream, DeviceWrite, Concat(Words(lid, IoTimeout, 0, FlagEnd), Opaque(query)));
                    if (written.ReadUInt() != 0)
                        return null;

                    // This is a single read asking for at most 1024 bytes, with flags and term
                    // char 0; the answer is whatever that one reply holds.
                    XdrReader read = Exchange(stream, DeviceRead, Words(lid, 1024, IoTimeout, 0, 0, 0));
                    if (read.ReadUInt() != 0)
                        return null;
                    read.ReadUInt(); // reason
                    // Trim strips leading and trailing white space, such as a line ending.
                    return Encoding.ASCII.GetString(read.ReadOpaque()).Trim();
                }
                finally
                {
                    // destroy_link runs even when the write or read throws. If destroy_link throws
                    // as well, its exception replaces the earlier one, and GetVXIDic drops the
                    // host either way.
                    Exchange(stream, DestroyLink, Words(lid));
                }
            }
        }

        /// <summary>
        /// One RPC over TCP: the call goes out as a single record-marked fragment and the reply is
        /// read back fragment by fragment.
        /// </summary>
        private XdrReader Exchange(NetworkStream stream, uint procedure, byte[] arguments)
        {
            uint xid = ++_xid;
            byte[] call = Call(xid, CoreProgram, CoreVersion, procedure, arguments);
            // Record marking: the top bit flags the last fragment and the low 31 bits hold the
            // length, so a 40-byte call goes out behind the word 0x80000028.
            byte[] message = Concat(Words(0x80000000u | (uint)call.Length), call);
            stream.Write(message, 0, message.Length);

            var reply = new MemoryStream();
            bool last;
            do
            {
                uint mark = new XdrReader(ReadExactly(stream, 4)).ReadUInt();
                last = (mark & 0x80000000u) != 0;
                byte[] fragment = ReadExactly(stream, (int)(mark & 0x7FFFFFFFu));
                reply.Write(fragment, 0, fragment.Length);
            }
            while (!last);

            var reader = new XdrReader(reply.ToArray());
            // A reply whose xid differs from this call's, or that is not accepted with success,
            // becomes an IOException.
            if (!reader.ReadReply(xid))
                throw new IOException("RPC call " + procedure + " was not accepted");
            return reader;
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                // Read may return fewer bytes than asked for, so the loop continues; a return of 0
                // means the peer closed the connection.
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                    throw new IOException("Connection closed");
                offset += read;
            }
            return buffer;
        }

        private static byte[] Call(uint xid, uint program, uint version, uint procedure, byte[] arguments)
        {
            // xid, CALL, RPC version 2, program, version, procedure, AUTH_NULL credential and verifier.
            return Concat(Words(xid, 0, 2, program, version, procedure, 0, 0, 0, 0), arguments);
        }

        private static byte[] Words(params uint[] values)
        {
            byte[] bytes = new byte[values.Length * 4];
            for (int i = 0; i < values.Length; i++)
            {
                // Big-endian, as XDR requires: 0x80000028 becomes the bytes 80 00 00 28.
                bytes[i * 4] = (byte)(values[i] >> 24);
                bytes[i * 4 + 1] = (byte)(values[i] >> 16);
                bytes[i * 4 + 2] = (byte)(values[i] >> 8);
                bytes[i * 4 + 3] = (byte)values[i];
            }
            return bytes;
        }

        private static byte[] Opaque(byte[] data)
        {
            // The data length is rounded up to a multiple of four: inst0 is 5 bytes, so it is
            // padded to 8 and sent after a length word of 5.
            byte[] padded = new byte[(data.Length + 3) / 4 * 4];
            Array.Copy(data, padded, data.Length);
            return Concat(Words((uint)data.Length), padded);
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        private class XdrReader
        {
            private readonly byte[] _data;
            private int _offset;

            public XdrReader(byte[] data)
            {
                _data = data;
            }

            public int Remaining => _data.Length - _offset;

            public uint ReadUInt()
            {
                if (Remaining < 4)
                    throw new IOException("Short RPC message");
                // Same byte order as Words: the first byte is the most significant.
                uint value = (uint)(_data[_offset] << 24 | _data[_offset + 1] << 16 | _data[_offset + 2] << 8 | _data[_offset + 3]);
                _offset += 4;
                return value;
            }

            public byte[] ReadOpaque()
            {
                int length = (int)ReadUInt();
                if (Remaining < length)
                    throw new IOException("Short RPC message");
                byte[] value = new byte[length];
                Array.Copy(_data, _offset, value, 0, length);
                // The offset skips the padding along with the data: a 5-byte string moves it by 8.
                _offset += (length + 3) / 4 * 4;
                return value;
            }

            /// <summary>
            /// Reads a reply header: true for an accepted, successful reply to the given call.
            /// </summary>
            public bool ReadReply(uint xid)
            {
                // 24 bytes is six words: xid, message type, reply state, verifier flavour,
                // verifier length and accept status. The type must be 1 (reply) and the reply
                // state 0 (accepted).
                if (Remaining < 24 || ReadUInt() != xid || ReadUInt() != 1 || ReadUInt() != 0)
                    return false;
                ReadUInt();      // verifier flavour
                ReadOpaqueBody();
                // An accept status of 0 means success, and the procedure's result words start at
                // the current offset.
                return ReadUInt() == 0;
            }

            private void ReadOpaqueBody()
            {
                // Skips the verifier body, rounded up to four bytes, as ReadOpaque does, without
                // copying it.
                int length = (int)ReadUInt();
                _offset += (length + 3) / 4 * 4;
            }
        }
    }
}
