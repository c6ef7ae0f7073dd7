/*
 * Accepts TCP connections on a port and reads from each one asynchronously, passing every chunk
 * received to DataReceived subscribers. Construction starts the listener and the first
 * BeginAcceptTcpClient. OnAccept re-arms accepting, optionally rejects clients whose remote IP
 * differs from AllowedRemoteAddress, and starts a read with a ClientSession as its state. Each
 * completed read goes to OnRead, which stamps the session's activity time, updates the tracked
 * session list under a lock, raises Activity, copies the bytes out and issues the next read.
 * Shutdown closes the tracked sessions' streams and stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Networking
{
    class TcpServer
    {
        public delegate void DataReceivedHandler(object state);

        public delegate void ActivityHandler();

        /// <summary>
        /// Holds one accepted connection with a receive buffer that is reused for every read on it;
        /// LastActivity is in DateTime ticks and is compared against the clock in TrackClient.
        /// </summary>
        internal class ClientSession
        {
            private readonly TcpClient client;

            private readonly byte[] receiveBuffer;

            private long lastActivity;

            public long LastActivity
            {
                get { return lastActivity; }
                set { lastActivity = value; }
            }

            public ClientSession(TcpClient tcpClient)
            {
                client = tcpClient;
                int bufferSize = tcpClient.ReceiveBufferSize;
                // The buffer length matches the socket's receive buffer size, so one read callback
                // delivers at most that many bytes.
                receiveBuffer = new byte[bufferSize];
            }

            public TcpClient Client
            {
                get { return client; }
            }

            public byte[] ReceiveBuffer
            {
                get { return receiveBuffer; }
            }

            public NetworkStream DataStream
            {
                get { return client.GetStream(); }
            }
        }

        private List<ClientSession> sessions = new List<ClientSession>();

        private TcpListener listener;

        private IPAddress listenAddress = IPAddress.Any;

        /// <summary>
        /// Set from OnRead to the number of sessions tracked after pruning, so it changes only when
        /// some client's read completes.
        /// </summary>
        private int clientCount;

        /// <summary>
        /// When non-null, a connection is kept only if the address part of its remote endpoint text
        /// equals this string exactly.
        /// </summary>
        public string AllowedRemoteAddress;

        public event DataReceivedHandler DataReceived;

        public event ActivityHandler Activity;

        public int ClientCount
        {
            get { return clientCount; }
            set { clientCount = value; }
        }

        public IPAddress ListenAddress
        {
            get { return listenAddress; }
        }

        public TcpServer(int port)
        {
            listener = new TcpListener(ListenAddress, port);
            listener.Start();
            // Only one accept is pending at a time; OnAccept starts the next one.
            listener.BeginAcceptTcpClient(OnAccept, null);
        }

        public TcpServer(IPAddress address, int port)
        {
            listenAddress = address;
            listener = new TcpListener(ListenAddress, port);
            listener.Start();
            listener.BeginAcceptTcpClient(OnAccept, null);
        }

        private void OnAccept(IAsyncResult result)
        {
            TcpClient tcpClient = new TcpClient();
            try
            {
                tcpClient = listener.EndAcceptTcpClient(result);
                tcpClient.ReceiveTimeout = 4000;
                if (AllowedRemoteAddress != null && tcpClient.Client.RemoteEndPoint.ToString().Split(':')[0] != AllowedRemoteAddress)
                {
                    tcpClient.Client.Disconnect(false);
                    // The rejected path returns early, so it must re-arm accepting itself or the
                    // server would stop taking connections.
                    listener.BeginAcceptTcpClient(OnAccept, null);
                    return;
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Re-arming before starting the read lets further clients connect while this one
                // is being served.
                listener.BeginAcceptTcpClient(OnAccept, null);
                ClientSession session = new ClientSession(tcpClient);
                NetworkStream networkStream = session.DataStream;
                networkStream.ReadTimeout = 4000;
                // The session is passed as state so OnRead can reach its buffer and stream.
                networkStream.BeginRead(session.ReceiveBuffer, 0, session.ReceiveBuffer.Length, OnRead, session);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the session if it isn't already listed, drops any session idle for more than
        /// 40000000 ticks (4 seconds at 100 ns per tick), and returns the remaining count. The
        /// caller's session was stamped just before this call, so it survives the pruning; dropped
        /// sessions leave the list but their connections are not touched here.
        /// </summary>
        private int TrackClient(ClientSession session)
        {
            lock (this)
            {
                bool found = false;
                foreach (ClientSession item in sessions)
                {
                    // ClientSession has no Equals override, so this is reference equality: the
                    // same session object coming back on later reads is recognised and not added
                    // twice.
                    if (session.Equals(item))
                    {
                        found = true;
                    }
                }
                try
                {
                    sessions.RemoveAll(q => (DateTime.Now.Ticks - q.LastActivity) > 40000000L);
                }
                catch (Exception)
                {
                }
                if (!found)
                {
                    sessions.Add(session);
                }
                return sessions.Count;
            }
        }

        private void OnRead(IAsyncResult result)
        {
            ReceivedData packet;
            packet = default(ReceivedData);
            ClientSession session = result.AsyncState as ClientSession;
            session.LastActivity = DateTime.Now.Ticks;
            ClientCount = TrackClient(session);
            if (Activity != null)
            {
                Activity.Invoke();
            }
            if (session != null)
            {
                int bytesRead;
                NetworkStream networkStream = null;
                try
                {
                    networkStream = session.DataStream;
                    bytesRead = networkStream.EndRead(result);
                }
                catch (Exception)
                {
                    return;
                }
                // Zero bytes means the remote end closed the connection; returning without
                // BeginRead ends the read loop for this session.
                if (bytesRead == 0)
                {
                    return;
                }
                // Copies only the bytes read into a new array, because ReceiveBuffer is
                // overwritten by the next read on this session.
                byte[] array = new byte[bytesRead];
                Buffer.BlockCopy(session.ReceiveBuffer, 0, array, 0, bytesRead);
                packet.Data = array;
                // Handlers get the stream as well, so they can write a reply on the same
                // connection.
                packet.Stream = networkStream;
                if (DataReceived != null)
                {
                    DataReceived(packet);
                }
                try
                {
                    // The next read starts only after the DataReceived handlers return, so a slow
                    // handler delays further reads on this connection.
                    networkStream.BeginRead(session.ReceiveBuffer, 0, session.ReceiveBuffer.Length, OnRead, session);
                    return;
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        public void Shutdown()
        {
            try
            {
                // Only sessions that have completed at least one read are in the list, so only
                // their streams are closed here.
                foreach (ClientSession item in sessions)
                {
                    // Close(0) closes the stream with a zero timeout.
                    item.DataStream.Close(0);
                }
            }
            catch (Exception)
            {
            }
            listener.Stop();
        }
    }
}
