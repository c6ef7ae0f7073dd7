// 006 is referenced under an alias: its global namespace StringTable would hide other parts'
// StringTable classes in the other test files.
extern alias autodetection;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using Makaretu.Dns;
using autodetection::VirtualControlPanel.AutoDetection;
using VirtualControlPanel.Products.Interfaces;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class AutoDetectionTests
    {
        /// <summary>
        /// Environment variable that marks the child test run. The parent sets it to "1" on the
        /// child process, so inside the namespace the same test runs its body instead of starting
        /// another child.
        /// </summary>
        private const string InNamespace = "VCP_TEST_OWN_NETNS";

        /// <summary>
        /// Discovery broadcasts and multicasts, so those tests run again in a child test run inside
        /// a network namespace of its own, with only the loopback interface up: nothing they send
        /// can leave this machine.
        /// </summary>
        private static void InOwnNetworkNamespace(string test, Action body)
        {
            // Inside the child run, the body executes directly and its assertions decide the
            // child's exit code.
            if (Environment.GetEnvironmentVariable(InNamespace) == "1")
            {
                body();
                return;
            }
            // The -n flag of unshare gives the shell a new network namespace. In the script, sh -c
            // receives the assembly path as $0 and the test's full name as $1, and exec replaces
            // the shell with dotnet test, filtered to that one test.
            var start = new ProcessStartInfo("unshare")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            foreach (var argument in new[]
            {
                "-n", "sh", "-c",
                "ip link set lo up && ip link set lo multicast on && ip route add 224.0.0.0/4 dev lo && exec dotnet test \"$0\" --filter \"FullyQualifiedName=$1\"",
                typeof(AutoDetectionTests).Assembly.Location,
                typeof(AutoDetectionTests).FullName + "." + test,
            })
            {
                start.ArgumentList.Add(argument);
            }
            // ProcessStartInfo.Environment starts as a copy of this process's environment, so only
            // the marker is added.
            start.Environment[InNamespace] = "1";
            using var child = Process.Start(start);
            // Both pipes are drained asynchronously before the wait, so a child that fills one
            // pipe cannot block while the parent waits for it to exit.
            var output = child.StandardOutput.ReadToEndAsync();
            var errors = child.StandardError.ReadToEndAsync();
            Assert.True(child.WaitForExit(180000), "the isolated test run did not end");
            // The run passes only if the exit code is 0 and the output contains "Passed!". On
            // failure, the assertion message carries the child's whole output and error text.
            Assert.True(child.ExitCode == 0 && output.Result.Contains("Passed!"), output.Result + errors.Result);
        }

        /// <summary>
        /// The address range 5 to 7 brackets address 6, which the loopback instrument answers. Only
        /// the two discovery flags differ between the tests that use these options.
        /// </summary>
        private static AutoDetectOptions LanOptions(bool mdns, bool vxi)
        {
            var options = new AutoDetectOptions();
            options.SetInterfaceOpt(true, false, false, false, false, false);
            options.SetSeriesOpt(false, true, false);
            options.SetLanguageOpt(true, false, false, false);
            options.SetDiscoverDevicesOpt(mdns, vxi);
            options.SetMinAddressOpt(5);
            options.SetMaxAddressOpt(7);
            return options;
        }

        /// <summary>
        /// Starts a scan with all callbacks set and waits for its result.
        /// </summary>
        private static List<IEnumerable<Tuple<IDeviceProp, string, int>>> Scan(AutoDetect detect, Func<bool> stop = null)
        {
            // The result callback runs on another thread. The event hands its list to this thread,
            // and ToList copies the groups before Set releases the wait.
            var done = new ManualResetEventSlim();
            List<IEnumerable<Tuple<IDeviceProp, string, int>>> result = null;
            // With no stop function given, HasToStop always answers false, so the scan runs to its
            // end.
            detect.HasToStop = () => stop != null && stop();
            detect.UpdateProgressValue = _ => { };
            detect.UpdateProgressVisibility = _ => { };
            detect.GetResultByCallBack = groups => { result = groups.ToList(); done.Set(); };
            detect.StartScan();
            Assert.True(done.Wait(60000), "the scan did not report a result");
            return result;
        }

        [Fact]
        public void VxiScanFindsTheInstrumentOnLoopback() => InOwnNetworkNamespace(nameof(VxiScanFindsTheInstrumentOnLoopback), () =>
        {
            // The identity uses the maker's other name instead of the default Maker value.
            string identity = Identity.GenesysPlusDC(maker: Identity.OtherMaker);
            using var instrument = new LanInstrumentStandIn(identity, 6);
            var detect = new AutoDetect(LanOptions(mdns: false, vxi: true));
            IEnumerable<string> vxiHosts = null;
            IEnumerable<Tuple<IDeviceProp, string, int>> found = null;
            detect.FoundVXI11Devices += (s, e) => vxiHosts = e.AvailableDevicesIP;
            detect.DeviceFound += (s, e) => found = e.DevicesChain;

            var groups = Scan(detect);

            // VXI-11 discovery reports the loopback address once. The single group then holds one
            // device, whose identity text and address 6 come back unchanged.
            Assert.Equal(new[] { "127.0.0.1" }, vxiHosts);
            var device = Assert.Single(Assert.Single(groups));
            Assert.Equal(identity, device.Item2);
            Assert.Equal(6, device.Item3);
            // The DeviceFound event carries the same tuple instance that the final result holds.
            Assert.Same(device, Assert.Single(found));
        });

        [Fact]
        public void MdnsScanFindsTheAnnouncedInstrument() => InOwnNetworkNamespace(nameof(MdnsScanFindsTheAnnouncedInstrument), () =>
        {
            // The identity text splits on commas into maker, model, serial and firmware, for
            // example "maker,model20-10,SN1,1.2". Each field becomes one TXT property of the
            // announced _lxi._tcp service.
            string[] fields = Identity.GenesysPlusDC().Split(',');
            var profile = new ServiceProfile("instrument", "_lxi._tcp", 80, new[] { IPAddress.Loopback });
            profile.AddProperty("Manufacturer", fields[0]);
            profile.AddProperty("Model", fields[1]);
            profile.AddProperty("SerialNumber", fields[2]);
            profile.AddProperty("FirmwareVersion", fields[3]);
            using var announcer = new ServiceDiscovery();
            announcer.Advertise(profile);

            var detect = new AutoDetect(LanOptions(mdns: true, vxi: false));
            IEnumerable<string> mdnsHosts = null;
            detect.FoundmDNSDevices += (s, e) => mdnsHosts = e.AvailableDevicesIP;
            Scan(detect);

            Assert.Equal(new[] { "127.0.0.1" }, mdnsHosts);
        });

        [Fact]
        public void MdnsScanKeepsTwoInstrumentsOnOneAddress() => InOwnNetworkNamespace(nameof(MdnsScanKeepsTwoInstrumentsOnOneAddress), () =>
        {
            string[] fields = Identity.GenesysPlusDC().Split(',');
            using var announcer = new ServiceDiscovery();
            // Two services differ only in instance name and serial number, and both point at the
            // loopback address.
            foreach (var serial in new[] { "SN1", "SN2" })
            {
                var profile = new ServiceProfile("instrument" + serial, "_lxi._tcp", 80, new[] { IPAddress.Loopback });
                profile.AddProperty("Manufacturer", fields[0]);
                profile.AddProperty("Model", fields[1]);
                profile.AddProperty("SerialNumber", serial);
                profile.AddProperty("FirmwareVersion", fields[3]);
                announcer.Advertise(profile);
            }

            var detect = new AutoDetect(LanOptions(mdns: true, vxi: false));
            IEnumerable<string> mdnsHosts = null;
            detect.FoundmDNSDevices += (s, e) => mdnsHosts = e.AvailableDevicesIP;
            Scan(detect);

            // The address appears twice, so the scan reports one entry per announced instrument
            // rather than one per address.
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.1" }, mdnsHosts);
        });

        [Fact]
        public void StopCallbackEndsTheScanBeforeAnyProbe() => InOwnNetworkNamespace(nameof(StopCallbackEndsTheScanBeforeAnyProbe), () =>
        {
            using var instrument = new LanInstrumentStandIn(Identity.GenesysPlusDC(), 6);
            var detect = new AutoDetect(LanOptions(mdns: false, vxi: true));

            // The stop function answers true from the start.
            var groups = Scan(detect, stop: () => true);

            Assert.Empty(groups);
            // A zero count shows that the probe listener on port 8003 never accepted a connection.
            Assert.Equal(0, instrument.ProbeConnections);
        });

        [Fact]
        public void AllComPortsAreListedWhenTheUsbQueryGivesNothing()
        {
            var ports = autodetection::VirtualControlPanel.AutoDetection.COMPorts.COMPorts.GetAllCOMPors();
            // Both sides are sorted before comparing, so only the set of names matters, not the
            // order in which the ports are listed.
            Assert.Equal(System.IO.Ports.SerialPort.GetPortNames().Distinct().OrderBy(p => p), ports.OrderBy(p => p));
        }

        [Fact]
        public void OptionsLimitAddressesAndBaudRates()
        {
            var options = new AutoDetectOptions();
            options.SetMinAddressOpt(2);
            options.SetMaxAddressOpt(4);
            // The second maximum of 40 leaves the range at 2..4, so the test expects that value to
            // be ignored.
            options.SetMaxAddressOpt(40);
            Assert.Equal(new[] { 2, 3, 4 }, options.GetAddressArray());

            // Before any series option is set, no RS baud rates are offered.
            Assert.Empty(options.GetRSBaudRateArray());
            options.SetSeriesOpt(false, true, false);
            options.SetLowBaudRateOpt(9600);
            options.SetHighBaudRateOpt(57600);
            var rates = options.GetRSBaudRateArray().ToArray();
            Assert.NotEmpty(rates);
            Assert.All(rates, r => Assert.InRange(r, 9600, 57600));
            // Rates between the low and high bounds come back in ascending order, while the full
            // baud list is in descending order.
            Assert.Equal(rates.OrderBy(r => r), rates);
            Assert.Equal(options.GetAllBaudRateArray().OrderByDescending(r => r), options.GetAllBaudRateArray());
        }
    }
}
