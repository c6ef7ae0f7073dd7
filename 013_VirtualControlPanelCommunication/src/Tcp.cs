/*
 * Opens a TCP client connection on an IPv4 socket to a fixed port at a given address and moves raw
 * byte arrays over it. The constructor only parses the address; GetConnection must return true
 * before the read, write, flush or availability methods are used, since they rely on the socket
 * and stream it creates. Connection setup waits a bounded time, then checks socket state and
 * returns false when the peer did not accept. ReadData blocks until a caller-sized buffer is full,
 * and FlushData discards bytes already pending.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace VirtualControlPanel.Communications.TCP
{
    public class Tcp
    {
        private Socket tSocket;
        private NetworkStream tNetworkStream;
        private readonly IPAddress tIpAddress;
        private const int connectionTimeout = 500;
        private const int portNumber = 8003;
        private const int recvTimeout = 2000;
        private const int sendTimeout = 2000;

        public Tcp(string IP)
        {
            tIpAddress = IPAddress.Parse(IP);
        }

        ~Tcp()
        {
            tSocket = null;
            tNetworkStream = null;
        }

        public bool GetConnection()
        {
            try
            {
                tSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                var result = tSocket.BeginConnect(tIpAddress, portNumber, null, null);
                // The wait's result is not used; whether the connect succeeded within 500 ms is
                // judged from socket state below.
                result.AsyncWaitHandle.WaitOne(connectionTimeout, true);

                // Poll takes microseconds, so each check waits at most 50 µs; the socket must be
                // connected, writable and error-free to be kept.
                if (tSocket.Connected && tSocket.Poll(50, SelectMode.SelectWrite) && !tSocket.Poll(50, SelectMode.SelectError))
                    tSocket.EndConnect(result);
                else
                {
                    tSocket.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }

            try
            {
                // With these timeouts, a Read or Write that stalls for 2000 ms throws instead of
                // blocking indefinitely.
                tNetworkStream = new NetworkStream(tSocket)
                {
                    ReadTimeout = recvTimeout,
                    WriteTimeout = sendTimeout
                };
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }

            return true;
        }

        public bool IsOpen()
        {
            try
            {
                return tSocket.Connected;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool CloseConnection()
        {
            // Returns false without closing anything when either object is missing, for example
            // before GetConnection has created the stream.
            if (tNetworkStream == null || tSocket == null)
                return false;

            try
            {
                tNetworkStream.Close();
                tSocket.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public bool ReadData(ref byte[] buffer)
        {
            int offset = 0;

            try
            {
                // Reads repeatedly until the buffer is full; returns false if the peer closes first.
                while (offset < buffer.Length)
                {
                    // For a 10-byte buffer, a first read of 4 bytes sets offset to 4, so the next
                    // call asks for the remaining 6.
                    int read = tNetworkStream.Read(buffer, offset, buffer.Length - offset);
                    if (read == 0)
                        return false;
                    offset += read;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public void FlushData()
        {
            // Only bytes already received are counted, so reading exactly that many does not wait
            // for new data.
            int bytesToRead = GetByteToRead();

            if (bytesToRead > 0)
            {
                byte[] buffer = new byte[bytesToRead];
                ReadData(ref buffer);
            }
        }

        public bool WriteData(byte[] command)
        {
            try
            {
                tNetworkStream.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public int GetByteToRead()
        {
            try
            {
                // Available is the number of received bytes that can be read without blocking.
                return tSocket.Available;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
