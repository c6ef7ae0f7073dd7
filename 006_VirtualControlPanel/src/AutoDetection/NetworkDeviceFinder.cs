/*
 * Finds networked devices by UDP broadcast and then confirms each one through a Modbus identity
 * register read. FindDeviceAddresses calls BroadcastScan, which sends two fixed payloads from
 * every local IPv4 address and gathers the senders of any replies. It drops the host's own
 * addresses and replies from other ports, then QueryDeviceIdentity opens an access through
 * AccessHelper, reads the register, and keeps the address when ProductResolver accepts the text.
 * The static access field carries the open connection between OpenAccess, ReadResponse and
 * RemoveAccess, so runs must not overlap.
 */
namespace AutoDetection
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text;
    using StringTable;
    using VirtualControlPanel.AccessManager;
    using VirtualControlPanel.Communications.Modbus;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.Products.DeviceProperties;
    using VirtualControlPanel.Products.Enums;

    internal static class NetworkDeviceFinder
    {
        /// <summary>
        /// Set by each successful OpenAccess and never reset, so after RemoveAccess it still refers
        /// to the last access.
        /// </summary>
        private static IBaseDeviceAccess access = null;
        private static readonly string registerAddress = EncodedStrings.CachedString51();
        private static readonly string registerCount = EncodedStrings.CachedString53();
        private static readonly string messageSuffix = EncodedStrings.CachedString4();
        /// <summary>
        /// The same port is bound locally and required as the source port of replies; if it is
        /// already bound on an address, Bind throws and that address is skipped.
        /// </summary>
        private static readonly int localPort = 3250;
        private static readonly int remotePort = 3250;
        /// <summary>
        /// Returns one string per accepted address, deduplicated by the dictionary; any exception
        /// ends the scan and returns whatever was collected so far, which may be empty.
        /// </summary>
        public static IEnumerable<string> FindDeviceAddresses()
        {
            Dictionary<string, string> devices = new Dictionary<string, string>();
            try
            {
                IEnumerable<IPEndPoint> responders = BroadcastScan();
                List<IPAddress> localAddresses = GetLocalAddresses();

                foreach (IPEndPoint endPoint in responders)
                {
                    if (!localAddresses.Contains(endPoint.Address) && endPoint.Port == remotePort)
                    {
                        string identity = QueryDeviceIdentity(endPoint.Address.ToString());
                        if (identity != null)
                        {
                            // Keyed by address, so devices of the same model are all kept and a
                            // device that answers both probes is listed once.
                            devices[endPoint.Address.ToString()] = endPoint.Address.ToString();
                        }
                    }
                }
                return devices.Values;
            }
            catch
            {
                return devices.Values;
            }
        }
        private static bool IsAccessOpen()
        {
            return access.IsOpen();
        }
       
        /// <summary>
        /// Returns null for a null address, a failed open, no reply, or text the resolver rejects;
        /// exceptions are swallowed, and the finally block removes the access on every path.
        /// </summary>
        private static string QueryDeviceIdentity(string ipAddress)
        {
            if (ipAddress == null)
            {
                return null;
            }
            string identity = null;
            try
            {
                if (OpenAccess(ipAddress))
                {
                    if (IsAccessOpen())
                    {
                        // The request is the Modbus read structure for the configured register
                        // address and count plus a fixed suffix, sent as ASCII bytes.
                        string message = ModbusHelper.CreateReadMessageStructure(registerAddress, registerCount) + messageSuffix;
                        byte[] response = ReadResponse(Encoding.ASCII.GetBytes(message));
                        if (response != null)
                        {
                            string text = Encoding.ASCII.GetString(response);
                            text = ModbusHelper.ConvertRegisterToString(text);
                            if (VirtualControlPanel.Products.ProductResolver.IsDeviceOfFenleVik(text))
                            {
                                identity = text;
                            }
                        }
                    }
                    RemoveAccess();
                }
            }
            catch
            {
                RemoveAccess();
            }
            finally
            {
                RemoveAccess();
            }
            return identity;
        }
        /// <summary>
        /// Returns false before any access has been opened; otherwise returns the result of
        /// removing the access by its key.
        /// </summary>
        private static bool RemoveAccess()
        {
            if (access == null)
            {
                return false;
            }
            return AccessHelper.Remove(access.Key);
        }
        private static bool OpenAccess(string ipAddress)
        {
            var deviceAccess = AccessHelper.GetBaseAccess(new ModbusDevice(ESeries.NONE, ipAddress));
            if (deviceAccess != null)
            {
                access = deviceAccess;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// ReadData receives the request array by ref and may replace it with the reply or null;
        /// every occurrence of the encoded string is removed from the reply before it is returned
        /// as ASCII bytes.
        /// </summary>
        private static byte[] ReadResponse(byte[] data)
        {
            access.IOAccess.ReadData(ref data);
            if (data != null)
            {
                string text = string.Empty;
                text += Encoding.ASCII.GetString(data);
                text.Contains(EncodedStrings.CachedString6());
                return Encoding.ASCII.GetBytes(text.Replace(EncodedStrings.CachedString6(), string.Empty));
            }
            return null;
        }
        
        /// <summary>
        /// For each local address, a fresh socket with a 2000 ms receive timeout sends both
        /// payloads to the broadcast address and records the sender of every datagram until a
        /// receive fails. A responder answering both payloads is recorded twice, and three local
        /// addresses, for example, mean at least 6 seconds of listening.
        /// </summary>
        private static IEnumerable<IPEndPoint> BroadcastScan()
        {
            var localAddresses = GetLocalAddresses();
            List<IPEndPoint> responders = new List<IPEndPoint>();

           
            foreach (IPAddress ip in localAddresses)
            {
                UdpClient client = null;
                try
                {
                    client = new UdpClient();

                    client.Client.Blocking = true;
                    client.Client.EnableBroadcast = true;
                    client.Client.ReceiveTimeout = 2000;

                    IPEndPoint localEndPoint = new IPEndPoint(ip, localPort);
                    client.Client.Bind(localEndPoint);

                    IPEndPoint broadcastEndPoint = new IPEndPoint(IPAddress.Broadcast, remotePort);

                    // Both payloads are fixed byte sequences, sent unchanged from every local
                    // address.
                    byte[] scanMessage = { 77, 79, 68, 85, 76, 69, 32, 83, 67, 65, 78, 0 };

                    client.Send(scanMessage, scanMessage.Length, broadcastEndPoint);

                    byte[] probeMessage = { 193, 171, 255, 255, 255, 255, 255, 255,
                            0, 14, 4, 0, 8, 145, 00, 00, 00, 00
                            };
                  
                    client.Send(probeMessage, probeMessage.Length, broadcastEndPoint);

                    // Only an exception ends this loop, normally the receive timeout after 2
                    // seconds without a datagram.
                    while (true)
                    {
                        try
                        {
                            IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                            client.Receive(ref remoteEndPoint);
                            responders.Add(remoteEndPoint);
                        }
                        catch (Exception e)
                        {
                            Console.Write(e.StackTrace);
                            break;
                        }
                    }
                  
                    client.Close();
                }

                catch (Exception e)
                {
                    if (client != null)
                    {
                        client.Close();
                    }
                    Console.Write(e.StackTrace);
                }
            }

            return responders; 
        }

        /// <summary>
        /// Collects distinct IPv4 unicast addresses of interfaces that are up and not loopback; it
        /// runs twice per FindDeviceAddresses, once directly and once inside BroadcastScan.
        /// </summary>
        private static List<IPAddress> GetLocalAddresses()
        {
            List<IPAddress> addresses = new List<IPAddress>();

            NetworkInterface[] networks = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface network in networks)
            {
                if (network.NetworkInterfaceType != NetworkInterfaceType.Loopback && network.OperationalStatus == OperationalStatus.Up)
                {
                    var ipinfos = network.GetIPProperties().UnicastAddresses;
                    foreach (var ipinfo in ipinfos)
                    {
                        if (ipinfo.Address.AddressFamily == AddressFamily.InterNetwork && !addresses.Contains(ipinfo.Address))
                        {
                            addresses.Add(ipinfo.Address);
                        }
                    }
                }
            }
            return addresses;
        }
    }
}
