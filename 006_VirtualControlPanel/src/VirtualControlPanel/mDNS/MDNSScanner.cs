using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Makaretu.Dns;

namespace VirtualControlPanel.mDNS
{
    /// <summary>
    /// Browses the LXI instrument service over mDNS. An instrument publishes its maker, model,
    /// serial number and firmware version as TXT keys; they are joined with commas into the same
    /// form as an identity answer and paired with the instrument's IPv4 address.
    /// </summary>
    internal class MDNSScanner
    {
        private static readonly DomainName LxiService = new DomainName("_lxi._tcp");
        private static readonly string[] IdentityKeys = { "Manufacturer", "Model", "SerialNumber", "FirmwareVersion" };

        private readonly object _lock = new object();
        private readonly Dictionary<DomainName, DomainName> _targets = new Dictionary<DomainName, DomainName>();
        private readonly Dictionary<DomainName, List<string>> _texts = new Dictionary<DomainName, List<string>>();
        private readonly Dictionary<DomainName, string> _addresses = new Dictionary<DomainName, string>();

        public MDNSScanner()
        {
        }

        /// <summary>
        /// Queries the service, listens for the given number of milliseconds and returns one
        /// (identity, IP) pair per instance that gave its TXT keys and an address.
        /// </summary>
        public Dictionary<string, string> StartScan(int milliseconds)
        {
            lock (_lock)
            {
                _targets.Clear();
                _texts.Clear();
                _addresses.Clear();
            }

            using (var mdns = new MulticastService())
            using (var discovery = new ServiceDiscovery(mdns))
            {
                mdns.AnswerReceived += (sender, e) => Collect(e.Message.Answers.Concat(e.Message.AdditionalRecords));
                mdns.Start();
                discovery.QueryServiceInstances(LxiService);
                Thread.Sleep(milliseconds);
                mdns.Stop();
            }

            var found = new Dictionary<string, string>();
            lock (_lock)
            {
                foreach (var target in _targets)
                {
                    List<string> texts;
                    string address;
                    if (_texts.TryGetValue(target.Key, out texts) && _addresses.TryGetValue(target.Value, out address))
                    {
                        string identity = string.Join(",", IdentityKeys.Select(key => ReadKey(texts, key)));
                        found[identity] = address;
                    }
                }
            }
            return found;
        }

        private void Collect(IEnumerable<ResourceRecord> records)
        {
            lock (_lock)
            {
                foreach (var record in records)
                {
                    if (record is SRVRecord srv)
                        _targets[srv.Name] = srv.Target;
                    else if (record is TXTRecord txt)
                        _texts[txt.Name] = txt.Strings;
                    else if (record is ARecord a)
                        _addresses[a.Name] = a.Address.ToString();
                }
            }
        }

        private static string ReadKey(List<string> texts, string key)
        {
            string prefix = key + "=";
            string text = texts.FirstOrDefault(t => t.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase));
            return text == null ? string.Empty : text.Substring(prefix.Length);
        }
    }
}
