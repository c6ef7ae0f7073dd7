extern alias DeviceAccess;

using System;
using System.Threading;
using System.Threading.Tasks;
using DeviceAccess::DeviceProgramming;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using Xunit;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Part 005: AccessHelper's sessions, tests and forced channels.
    /// </summary>
    public class AccessManagerTests
    {
        /// <summary>
        /// The address the peer is built for and the tests ask for; the probe reports it back, and
        /// the select command carries it as text.
        /// </summary>
        private const int DeviceAddress = 6;

        [Fact]
        public async Task TestDeviceAvailableReportsTheIdentityAndReleasesTheDevice()
        {
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress);

            var result = await AccessHelper.TestDeviceAvailable(new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), DeviceAddress);

            Assert.True(result.Succeeded);
            Assert.Equal(Identity.GenesysPlusDC(), result.IDN);
            Assert.Equal(DeviceAddress, result.Address);
            Assert.Equal("127.0.0.1", Assert.IsType<LANDevice>(result.DeviceProperties).IP);
            Assert.DoesNotContain("127.0.0.1", AccessHelper.GetConnectionStatus());
        }

        [Fact]
        public async Task TestDeviceAvailableOnTheSimulatorFailsBecauseItsCommandWordsArePlaceholders()
        {
            // No peer is needed here, because the simulator device is given the identity string
            // directly.
            var result = await AccessHelper.TestDeviceAvailable(new SimulatorDevice(ESeries.GenesysPlusDC, Identity.GenesysPlusDC()), DeviceAddress);

            Assert.False(result.Succeeded);
            // A failed probe reports -1 as the address, not the 6 it was asked for.
            Assert.Equal(-1, result.Address);
        }

        [Fact]
        public async Task ConnectionStatusListsTheOpenSessionsAndRemoveReleasesThem()
        {
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress);
            // Passing true as the third argument makes this session the main one, as the
            // Assert.Same on GetMainDeviceAccess shows.
            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), true);
            Assert.Same(access, AccessHelper.GetMainDeviceAccess());
            var status = AccessHelper.GetConnectionStatus();
            // The status text names each open session by both its key and its IP.
            Assert.Contains(access.Key.ToString(), status);
            Assert.Contains("127.0.0.1", status);

            // Remove also clears the main session, and a second Remove of the same key returns
            // false because nothing is left to release.
            Assert.True(AccessHelper.Remove(access.Key));

            Assert.Null(AccessHelper.GetMainDeviceAccess());
            Assert.DoesNotContain(access.Key.ToString(), AccessHelper.GetConnectionStatus());
            Assert.False(AccessHelper.Remove(access.Key));
        }

        [Fact]
        public async Task ActiveConnectionSelectsTheDeviceByItsAddress()
        {
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress);
            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));
            try
            {
                var select = new StandardListings().Command030(DeviceAddress.ToString()).GetContent();
                // Waits for the Command007 line with "0" from the opening exchange first, so that
                // the catch-all wait below takes the select line and not this one.
                Assert.NotNull(peer.WaitFor(line => line == new StandardListings().Command007("0").GetContent()));

                Assert.True(AccessHelper.ActiveConnection(access.Key));

                Assert.Equal(select, peer.WaitFor(_ => true));
                // An unknown key selects nothing and returns false.
                Assert.False(AccessHelper.ActiveConnection(Guid.NewGuid()));
            }
            finally
            {
                // Released in finally so that a failed assert does not leave the session open for
                // later tests.
                AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public void BaseAccessGivesRawInputAndOutputOnTheDevice()
        {
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress);
            // The query text comes from the compact listing; a newline is appended when it is
            // written, and the reply ends with one too.
            var idn = new CompactListings().Command014().GetContent();
            var access = AccessHelper.GetBaseAccess(new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));
            try
            {
                Assert.True(access.IOAccess.WriteData(System.Text.Encoding.ASCII.GetBytes(idn + "\n")));
                // The reply arrives asynchronously, so the test polls the byte count for up to 5 s
                // and then sizes the buffer from it.
                Assert.True(SpinWait.SpinUntil(() => access.IOAccess.GetByteToRead() > 0, 5000));
                var reply = new byte[access.IOAccess.GetByteToRead()];
                Assert.True(access.IOAccess.ReadData(ref reply));
                Assert.Equal(Identity.GenesysPlusDC() + "\n", System.Text.Encoding.ASCII.GetString(reply));
            }
            finally
            {
                // Remove also releases base accesses, which are keyed the same way as device
                // accesses.
                Assert.True(AccessHelper.Remove(access.Key));
            }
            Assert.DoesNotContain("127.0.0.1", AccessHelper.GetConnectionStatus());
        }

        [Fact]
        public void AForcedChannelWhoseDeviceIsGoneIsShutDownAndItsHandlerCalled()
        {
            Guid key;
            var shutDown = new ManualResetEventSlim();
            Guid shutDownKey = Guid.Empty;
            // Disposing the peer at the end of this block takes the device away while the forced
            // channel stays open.
            using (var peer = ScpiPeer.GenesysPlusDC(DeviceAddress))
            {
                // ForceOpen returns the channel's key and takes a handler, which here records the
                // key it is called with and signals the event.
                key = AccessHelper.ForceOpen(new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), (sender, e) => { shutDownKey = e.Key; shutDown.Set(); });
                Assert.NotEqual(Guid.Empty, key);
                Assert.Contains("127.0.0.1", AccessHelper.GetConnectionStatus());
            }

            // The pool's keep-alive writes every 10 s: the first write after the close may still
            // go out, a later one fails, the reconnect fails and the channel is shut down.
            var wasShutDown = shutDown.Wait(40000);
            // Because it runs after the wait, the release returns false: the shutdown has already
            // removed the channel.
            var released = AccessHelper.ReleaseForceOpen(key);
            Assert.True(wasShutDown);
            Assert.Equal(key, shutDownKey);
            Assert.DoesNotContain("127.0.0.1", AccessHelper.GetConnectionStatus());
            Assert.False(released);
        }
    }
}
