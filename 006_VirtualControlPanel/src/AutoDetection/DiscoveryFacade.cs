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
        /// Runs the mDNS scan for the given duration in milliseconds.
        /// </summary>
        public static Dictionary<string, string> ScanFor(int scanDuration)
        {
            return mdnsDiscovery.ScanValidDevices(scanDuration);
        }
    }
}
