/*
 * Runs an mDNS scan through MDNSScanner and keeps only the entries whose key
 * ProductResolver.IsIDNValid accepts, copying them into a new dictionary with the same keys and
 * values. One scanner is created per instance and both overloads reuse it.
 */
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.mDNS;
using VirtualControlPanel.Products;

namespace AutoDetection
{
    internal class MdnsDiscovery
    {
        private readonly MDNSScanner scanner;

        public MdnsDiscovery()
        {
            scanner = new VirtualControlPanel.mDNS.MDNSScanner();

        }


        public Dictionary<string, string> ScanValidDevices(int scanDuration)
        {

            return scanner.StartScan(scanDuration)
                .Where(k => ProductResolver.IsIDNValid(k.Key))
                .ToDictionary(v => v.Key, v => v.Value);
        }

        public Dictionary<string, string> ScanValidDevices()
        {

            // Same as ScanValidDevices(2000): a fixed 2000 ms scan.
            return scanner.StartScan(2000)
                            .Where(k => ProductResolver.IsIDNValid(k.Key))
                        .ToDictionary(v => v.Key, v => v.Value);  //number of milliseconds for mDNs detection timeout
        }



    }
}
