extern alias DeviceAccess;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DeviceAccess::DeviceProgramming;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// A device on 127.0.0.1 at the port TCPClient fixes (8003): records every line it gets and
    /// answers the queries its responder knows. The command words come from 015's command sets at
    /// run time, so it speaks whatever the string table holds.
    /// </summary>
    internal sealed class ScpiPeer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 8003);
        private readonly Func<string, string> responder;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        public readonly BlockingCollection<string> Lines = new BlockingCollection<string>();

        public ScpiPeer(Func<string, string> responder)
        {
            this.responder = responder;
            // Other test runs on this machine may hold the fixed port for a while.
            var deadline = DateTime.Now.AddSeconds(60);
            while (true)
            {
                try
                {
                    listener.Start();
                    break;
                }
                catch (SocketException) when (DateTime.Now < deadline)
                {
                    Thread.Sleep(200);
                }
            }
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Answers a Genesys+ DC at the given address: its address, its identity, the no-error
        /// reply of the error queue (or errorReply) and a voltage reading.
        /// </summary>
        public static ScpiPeer GenesysPlusDC(int address, string errorReply = null)
        {
            var answers = new Dictionary<string, string>
            {
                [new CompactListings().Command031().GetContent()] = address.ToString(),
                [new CompactListings().Command014().GetContent()] = Identity.GenesysPlusDC(),
                [new StandardListings().Command193().GetContent()] = errorReply ?? DeviceAccess::Strings.StringTable.GetCachedString645(),
                [new StandardListings().Command090().GetContent()] = "5.000",
            };
            return new ScpiPeer(line => answers.TryGetValue(line, out var answer) ? answer : null);
        }

        /// <summary>
        /// Waits for the next line that satisfies the predicate, skipping the others.
        /// </summary>
        public string WaitFor(Func<string, bool> predicate, int timeoutMs = 15000)
        {
            var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            while (Lines.TryTake(out var line, Math.Max(0, (int)(deadline - DateTime.Now).TotalMilliseconds)))
            {
                if (predicate(line)) return line;
            }
            return null;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                var pending = new StringBuilder();
                var buffer = new byte[1024];
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.Append(Encoding.ASCII.GetString(buffer, 0, count));
                    int end;
                    while ((end = pending.ToString().IndexOf('\n')) >= 0)
                    {
                        var line = pending.ToString(0, end);
                        pending.Remove(0, end + 1);
                        Lines.Add(line);
                        var answer = responder(line);
                        if (answer != null)
                        {
                            var bytes = Encoding.ASCII.GetBytes(answer + "\n");
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The connection was closed.
            }
        }

        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (var client in clients) client.Close();
            }
        }
    }
}
