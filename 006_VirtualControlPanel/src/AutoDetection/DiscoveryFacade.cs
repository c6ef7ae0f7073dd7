namespace AutoDetection
{
    using System.Collections.Generic;

    /// <summary>
    /// Static entry point to one shared mDNS discovery instance.
    /// </summary>
    internal static class DiscoveryFacade
    {
        private static readonly MdnsDiscovery mdnsDiscovery = new MdnsDiscovery();

        public static Dictionary<string, string> Scan()
        {
            return mdnsDiscovery.ScanValidDevices();
        }
        /// <summary>
        /// Restricts the mDNS scan to the network interface with the given index.
        /// </summary>
        public static Dictionary<string, string> ScanByInterface(int interfaceIndex)
        {
            return mdnsDiscovery.ScanValidDevices(interfaceIndex);
        }
    }
}
