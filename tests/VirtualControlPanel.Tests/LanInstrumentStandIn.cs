/*
 * Serves one LAN instrument from three background threads. A UDP portmapper on port 111 answers
 * GETPORT calls with the port of a loopback TCP listener that serves the VXI-11 core procedures. A
 * second loopback listener on port 8003 answers the text probe. The volatile _stopped flag ends
 * the loops. Dispose sets the flag, then closes the sockets so that blocked Receive and Accept
 * calls throw, and Run swallows exceptions only once the flag is set. The probe's address
 * selection is kept in _selected, which is read again by later queries on the same connection.
 */
extern alias autodetection;

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EncodedStrings = autodetection::StringTable.EncodedStrings;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Test helper: one LAN instrument on this machine. It answers the ONC-RPC portmapper on UDP
    /// port 111 with the port of its VXI-11 core channel (create_link, device_write, device_read,
    /// destroy_link, answering the identity), and takes the auto-detection probe on the LAN
    /// client's TCP port 8003: address selection, selection query and identity query, with the
    /// commands taken from 006's table at run time. Only for use inside the test's own network
    /// namespace (port 111 is bound on every address of that namespace).
    /// </summary>
    internal sealed class LanInstrumentStandIn : IDisposable
    {
        private readonly string _identity;
        private readonly int _address;
        private readonly UdpClient _portmapper;
        private readonly TcpListener _core;
        private readonly TcpListener _probe;
        /// <summary>
        /// Volatile because the worker threads read this flag while Dispose sets it on the test
        /// thread.
        /// </summary>
        private volatile bool _stopped;
        /// <summary>
        /// Null means the last selection named another address. It starts at the instrument's own
        /// address, so an identity query is answered even before any selection.
        /// </summary>
        private int? _selected;

        /// <summary>
        /// Each accepted probe connection increments this with Interlocked, and tests read it to
        /// confirm that no probe took place.
        /// </summary>
        public int ProbeConnections;

        public LanInstrumentStandIn(string identity, int address)
        {
            _identity = identity;
            _address = address;
            _selected = address;
            // Port 0 lets the system choose a free port, and the portmapper reports that port.
            _core = new TcpListener(IPAddress.Loopback, 0);
            _core.Start();
            _probe = new TcpListener(IPAddress.Loopback, 8003);
            _probe.Start();
            _portmapper = new UdpClient(new IPEndPoint(IPAddress.Any, 111));
            Run(ServePortmapper);
            Run(() => Accept(_core, ServeCore));
            Run(() => Accept(_probe, ServeProbe));
        }

        private void Run(ThreadStart body)
        {
            // Background threads do not keep the test process alive. An exception on a thread
            // after Dispose is swallowed, while one before it still escapes and ends the process.
            var thread = new Thread(() => { try { body(); } catch (Exception) when (_stopped) { } }) { IsBackground = true };
            thread.Start();
        }

        private void Accept(TcpListener listener, Action<NetworkStream> serve)
        {
            while (!_stopped)
            {
                var client = listener.AcceptTcpClient();
                // Each connection is served on its own thread. EndOfStreamException derives from
                // IOException, so a client that closes ends its session quietly.
                Run(() => { using (client) { try { serve(client.GetStream()); } catch (IOException) { } } });
            }
        }

        private void ServePortmapper()
        {
            while (!_stopped)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                var call = new Rpc(_portmapper.Receive(ref from));
                uint program = call.Next();
                // The first argument of a GETPORT call is the program number. Program 0x0607AF
                // gets the core listener's port, and any other program gets 0.
                uint port = program == 0x0607AF ? (uint)((IPEndPoint)_core.LocalEndpoint).Port : 0;
                byte[] reply = call.Reply(Rpc.Words(port));
                _portmapper.Send(reply, reply.Length, from);
            }
        }

        private void ServeCore(NetworkStream stream)
        {
            while (true)
            {
                // The ONC-RPC record mark sets the top bit on the last fragment, and the low 31
                // bits give the length. Each request is read as one fragment.
                uint mark = Rpc.ReadWord(stream);
                var call = new Rpc(Rpc.ReadExactly(stream, (int)(mark & 0x7FFFFFFF)));
                byte[] result;
                switch (call.Procedure)
                {
                    // The create_link reply carries error 0, link id 1, abort port 0 and a maximum
                    // receive size of 1024.
                    case 10: result = Rpc.Words(0, 1, 0, 1024); break;               // create_link
                    case 11:                                                        // device_write
                        // This skips link id, I/O timeout, lock timeout and flags. The next word
                        // is the data length, which is echoed as the byte count written.
                        call.Next(); call.Next(); call.Next(); call.Next();
                        result = Rpc.Words(0, call.Next());
                        break;
                    case 12:                                                        // device_read
                        byte[] data = Encoding.ASCII.GetBytes(_identity + "\n");
                        // XDR pads opaque data to whole words, so a 30-byte answer goes out as 32
                        // bytes. The reply carries error 0, reason 4 (the END flag), the true
                        // length and the padded bytes.
                        byte[] padded = new byte[(data.Length + 3) / 4 * 4];
                        data.CopyTo(padded, 0);
                        result = Rpc.Words(0, 4, (uint)data.Length).Concat(padded).ToArray();
                        break;
                    // Any other procedure gets a reply of error 0 alone.
                    default: result = Rpc.Words(0); break;                          // destroy_link
                }
                byte[] reply = call.Reply(result);
                // The reply goes out as a single fragment, with the last-fragment bit set in its
                // record mark.
                stream.Write(Rpc.Words(0x80000000u | (uint)reply.Length));
                stream.Write(reply);
            }
        }

        private void ServeProbe(NetworkStream stream)
        {
            Interlocked.Increment(ref ProbeConnections);
            string select = EncodedStrings.CachedString3(), end = EncodedStrings.CachedString4();
            string selectionQuery = EncodedStrings.CachedString44(), identityQuery = EncodedStrings.CachedString1();
            string pending = string.Empty;
            byte[] buffer = new byte[1024];
            int read;
            // Received text accumulates in pending, and whole commands are consumed from its front
            // until none matches.
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                pending += Encoding.ASCII.GetString(buffer, 0, read);
                while (pending.Length > 0)
                {
                    string answer = null;
                    if (pending.StartsWith(identityQuery))
                    {
                        pending = pending.Substring(identityQuery.Length);
                        // The identity is answered only while the last selection matched this
                        // instrument's address.
                        answer = _selected != null ? _identity : null;
                    }
                    else if (pending.StartsWith(selectionQuery))
                    {
                        pending = pending.Substring(selectionQuery.Length);
                        answer = _selected?.ToString();
                    }
                    else if (pending.StartsWith(select) && pending.IndexOf(end, select.Length, StringComparison.Ordinal) > 0)
                    {
                        int stop = pending.IndexOf(end, select.Length, StringComparison.Ordinal);
                        string address = pending.Substring(select.Length, stop - select.Length);
                        _selected = address == _address.ToString() ? _address : (int?)null;
                        pending = pending.Substring(stop + end.Length);
                    }
                    else if (pending.Contains('\n'))
                    {
                        pending = pending.Substring(pending.IndexOf('\n') + 1);
                    }
                    else
                    {
                        // This is an incomplete command, so the loop waits for more bytes.
                        break;
                    }
                    if (answer != null)
                        stream.Write(Encoding.ASCII.GetBytes(answer + "\r\n"));
                }
            }
        }

        public void Dispose()
        {
            // The flag is set before the sockets close, so the exceptions their threads throw are
            // swallowed.
            _stopped = true;
            _portmapper.Close();
            _core.Stop();
            _probe.Stop();
        }

        /// <summary>
        /// An ONC-RPC call as received, read word by word past its header.
        /// </summary>
        private sealed class Rpc
        {
            private readonly byte[] _data;
            private int _offset;
            /// <summary>
            /// The call's transaction id, which must be echoed as the first word of the reply.
            /// </summary>
            private readonly uint _xid;
            public readonly uint Procedure;

            public Rpc(byte[] data)
            {
                _data = data;
                _xid = Next();
                Next(); Next(); Next(); Next();   // CALL, RPC version, program, version
                Procedure = Next();
                // Credential and verifier each consist of a flavor word, a length word and a body
                // padded to whole words.
                for (int i = 0; i < 2; i++)       // credential and verifier
                {
                    Next();
                    int length = (int)Next();
                    _offset += (length + 3) / 4 * 4;
                }
            }

            public uint Next()
            {
                // Words are big-endian, as XDR requires.
                uint value = (uint)(_data[_offset] << 24 | _data[_offset + 1] << 16 | _data[_offset + 2] << 8 | _data[_offset + 3]);
                _offset += 4;
                return value;
            }

            /// <summary>
            /// The reply header is the xid, REPLY (1), MSG_ACCEPTED (0), an empty verifier (flavor
            /// 0, length 0) and SUCCESS (0), followed by the procedure's result.
            /// </summary>
            public byte[] Reply(byte[] result) => Words(_xid, 1, 0, 0, 0, 0).Concat(result).ToArray();

            /// <summary>
            /// Each value becomes four big-endian bytes, most significant first.
            /// </summary>
            public static byte[] Words(params uint[] values) =>
                values.SelectMany(v => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }).ToArray();

            public static uint ReadWord(Stream stream)
            {
                byte[] b = ReadExactly(stream, 4);
                return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            }

            public static byte[] ReadExactly(Stream stream, int count)
            {
                byte[] buffer = new byte[count];
                stream.ReadExactly(buffer);
                return buffer;
            }
        }
    }
}
