/*
 * Drives device start-up and DC programming end to end through AccessHelper. One test uses a
 * simulator device; the others use a LAN device on the loopback address that talks to a ScpiPeer,
 * whose WaitFor hands back received lines in arrival order, so the start-up tests can check the
 * exact command sequence. Tests that open a session remove it by key in finally, so the static
 * AccessHelper does not carry it into the next test. The lower-level tests feed a
 * FlushFailingAccess port to the dispatcher, message engine, queue and response handler to check
 * that failures release the port, reach the fatal callback or surface on the sending thread.
 */
extern alias DeviceAccess;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DeviceAccess::DeviceProgramming;
using VirtualControlPanel.AccessManager;
using DeviceAccess::VirtualControlPanel.DeviceAccess;
using DeviceAccess::VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using DeviceAccess::VirtualControlPanel.DeviceAccess.PublicMessages;
using DeviceAccess::VirtualControlPanel.DeviceAccess.Events;
using DeviceAccess::VirtualControlPanel.DeviceAccess.ProducerConsumer;
using VirtualControlPanel.Communications.EtherCAT;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using Xunit;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Part 015: PowerSupplyAccess's start-up and IDCProgramming's sets and queries, reached
    /// through AccessHelper as the program reaches them.
    /// </summary>
    public class DeviceAccessTests
    {
        /// <summary>
        /// Address requested at start-up; the mismatch test starts its peer at DeviceAddress + 1,
        /// which is 7, so the answer differs from this 6.
        /// </summary>
        private const int DeviceAddress = 6;

        [Fact]
        public async Task StartUpOnTheSimulatorFailsBecauseItsCommandWordsArePlaceholders()
        {
            // The simulator does not know the placeholder words, so the address query gets no
            // answer, its retry neither, and the connection-failed error ends the start-up.
            var device = new SimulatorDevice(ESeries.GenesysPlusDC, Identity.GenesysPlusDC());

            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, device);

            Assert.Null(access);
            // The connection status must not hold the device's IDN, which shows that the failed
            // start-up registered no session.
            Assert.DoesNotContain(device.IDN, AccessHelper.GetConnectionStatus());
        }

        [Fact]
        public async Task StartUpSelectsIdentifiesAndConfiguresTheDevice()
        {
            // The peer exists before GetDeviceAccess, so it is already answering when start-up
            // connects; the using declaration disposes it after the finally block has removed the
            // session.
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress);
            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));
            try
            {
                Assert.NotNull(access);
                Assert.IsAssignableFrom<IDCProgramming>(access.Programming);
                var compact = new CompactListings();
                var standard = new StandardListings();
                // WaitFor(_ => true) takes the next received line, so these four lines fix the
                // order: select with the address as text ("6"), Command031, the same select again,
                // then Command014.
                Assert.Equal(compact.Command030(DeviceAddress.ToString()).GetContent(), peer.WaitFor(_ => true));
                Assert.Equal(compact.Command031().GetContent(), peer.WaitFor(_ => true));
                Assert.Equal(compact.Command030(DeviceAddress.ToString()).GetContent(), peer.WaitFor(_ => true));
                Assert.Equal(compact.Command014().GetContent(), peer.WaitFor(_ => true));
                // Then the Genesys+ programming switches error reporting on and clears the status.
                Assert.Equal(standard.Command030(DeviceAddress.ToString()).GetContent(), peer.WaitFor(_ => true));
                Assert.Equal(standard.Command165().GetContent(), peer.WaitFor(_ => true));
                Assert.Equal(standard.Command011().GetContent(), peer.WaitFor(_ => true));
                Assert.Equal(standard.Command007("0").GetContent(), peer.WaitFor(_ => true));
            }
            finally
            {
                // The null check is needed because an assertion can fail after access was
                // obtained, and a failed start-up leaves nothing to remove.
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public async Task StartUpFailsWhenTheDeviceAnswersAnotherAddress()
        {
            // The peer answers for address 7 while start-up asks for 6, so the address check
            // fails.
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress + 1);

            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));

            Assert.Null(access);
            // No Command014 within 500 ms shows that start-up stopped before the step the
            // successful sequence sends after the second select.
            Assert.Null(peer.WaitFor(line => line == new CompactListings().Command014().GetContent(), 500));
        }

        [Fact]
        public async Task SetIsCheckedAgainstTheErrorQueueAndQueryAnswerReachesTheCallback()
        {
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress);
            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));
            try
            {
                var programming = (IDCProgramming)access.Programming;
                var standard = new StandardListings();
                var replies = new BlockingCollection<IReceivedMessage>();
                var errors = new BlockingCollection<string>();
                // Any answer from the error-queue check other than no-error arrives on this event;
                // collecting the messages lets the test assert that none came.
                programming.SystErrorEvent += (sender, e) => errors.Add(e.Message);

                // The return value only says the set was taken for sending; its outcome arrives
                // later through the MessageOptions callback, so replies is a BlockingCollection
                // read with a 10 s timeout.
                Assert.True(programming.SetVOLTage("5", new MessageOptions(replies.Add)));
                // The predicate skips the start-up lines still waiting in the peer until the
                // voltage set itself, and the line right after it must be Command193, the
                // error-queue check of that set.
                Assert.NotNull(peer.WaitFor(line => line == standard.Command066("5").GetContent()));
                Assert.Equal(standard.Command193().GetContent(), peer.WaitFor(_ => true));
                Assert.True(replies.TryTake(out var setReply, 10000));
                // A no-error answer to Command193 makes the set reply report the command as
                // accepted.
                Assert.True(Assert.IsType<ReceivedSetMessage>(setReply).IsCommandAccepted());

                Assert.True(programming.QueryVOLTage(new MessageOptions(replies.Add)));
                Assert.NotNull(peer.WaitFor(line => line == standard.Command090().GetContent()));
                Assert.True(replies.TryTake(out var queryReply, 10000));
                // The query answer is the peer's own formatting of the value set above, "5.000",
                // not the "5" that was sent.
                Assert.Equal("5.000", Assert.IsType<ReceivedQueryMessage>(queryReply).GetAnswer());
                Assert.Empty(errors);
            }
            finally
            {
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public async Task AnErrorQueueAnswerOtherThanNoErrorRaisesSystError()
        {
            // errorReply makes the peer answer the error-queue check with "-222" instead of
            // no-error.
            using var peer = ScpiPeer.GenesysPlusDC(DeviceAddress, errorReply: "-222");
            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));
            try
            {
                var programming = (IDCProgramming)access.Programming;
                var replies = new BlockingCollection<IReceivedMessage>();
                var errors = new BlockingCollection<string>();
                programming.SystErrorEvent += (sender, e) => errors.Add(e.Message);

                programming.SetVOLTage("5", new MessageOptions(replies.Add));

                Assert.True(errors.TryTake(out var error, 10000));
                // The event carries the raw error answer, and the set reply checked below is
                // marked as not accepted.
                Assert.Equal("-222", error);
                Assert.True(replies.TryTake(out var reply, 10000));
                Assert.False(Assert.IsType<ReceivedSetMessage>(reply).IsCommandAccepted());
            }
            finally
            {
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        /// <summary>
        /// Port stub that accepts every write and read but throws on every flush; Held counts
        /// AcquireAccess calls minus LossAccess calls, so 0 means the port was given back.
        /// </summary>
        private sealed class FlushFailingAccess : IIOAccess
        {
            public int Held;
            public bool WriteData(byte[] command) => true;
            public bool ReadData(ref byte[] buffer) => true;
            public void FlushData() => throw new InvalidOperationException();
            public int GetByteToRead() => 0;
            public bool AcquireAccess() { Held++; return true; }
            public void LossAccess() => Held--;
        }

        /// <summary>
        /// A voltage set of "5" whose MessagePair callback discards the reply; every low-level test
        /// below sends this same message.
        /// </summary>
        private static SendSetMessage AnySet() =>
            new SendSetMessage(new StandardListings().Command066("5"), new MessagePair(false, null, null, _ => { }, false), null);

        [Fact]
        public void AFailedFlushStillReleasesThePort()
        {
            var io = new FlushFailingAccess();

            // ProcessMessage takes the port and then flushes, so the flush exception must reach
            // the caller rather than be swallowed.
            Assert.Throws<InvalidOperationException>(() => new MessageDispatcher(io).ProcessMessage(
                new KeyValuePair<Guid, IRoutableMessage>(Guid.NewGuid(), new SetMessage(AnySet(), 1))));
            // Held back at 0 shows that LossAccess ran even though the flush threw.
            Assert.Equal(0, io.Held);
        }

        [Fact]
        public void AnUnexpectedSendFailureReachesTheFatalErrorCallback()
        {
            var engine = new MessagesEngine(new FlushFailingAccess(), null);
            var fatal = new ManualResetEventSlim();
            // fatal.Set is the callback, so Wait returns true only if the engine reports the
            // unexpected flush exception as fatal.
            engine.SetFatalErrorCallBackFunction(fatal.Set);
            engine.StartEngine();
            try
            {
                engine.OnMessageReady(this, new ProcessMessagesEventArgs(Guid.NewGuid(), new ISendMessage[] { AnySet() }));
                Assert.True(fatal.Wait(10000));
            }
            finally
            {
                // Stopping in finally shuts the engine down even when the wait times out.
                engine.StopEngine();
            }
        }

        [Fact]
        public void AQueueHandlerThatThrowsStillLetsAnotherThreadInsert()
        {
            var queue = new MessageQueue(Guid.NewGuid());
            var batches = new List<int>();
            // The handler records each batch's message count and throws only for the first batch.
            queue.ProcessMessagesEvent += (sender, e) => { batches.Add(System.Linq.Enumerable.Count(e.Messages)); if (batches.Count == 1) throw new InvalidOperationException(); };

            Assert.Throws<InvalidOperationException>(() => queue.InsertMessage(AnySet()));
            // The second insert runs on another thread and must finish within 5 s, which it could
            // not do if the first throw had left the queue blocked.
            Assert.True(Task.Run(() => queue.InsertMessage(AnySet())).Wait(5000));
            // The failed batch is not handed on again.
            Assert.Equal(new[] { 1, 1 }, batches);
        }

        [Fact]
        public void AnEmptyRetestAnswerThrowsCommandExceptionOnTheSendingThread()
        {
            var handler = new AsciiResponseHandler(new FlushFailingAccess());
            // RouteRoutable turns the set into a TestMessage, and RetestMessage wraps it for the
            // retest path.
            var retest = new RetestMessage((TestMessage)handler.RouteRoutable(new SetMessage(AnySet(), 1)));

            // Calling the data callback directly with zero bytes runs it on the test thread, where
            // it must throw CommandException.
            Assert.Throws<CommandException>(() => retest.GetDataCallback()(new byte[0], retest));
        }

        [Fact]
        public void AnOddOrMissingEtherCatDwellReplyStillReachesTheCaller()
        {
            // The controller callbacks are no-ops; only the reply list passed through
            // MessageOptions is observed.
            var programming = new EtherCatDeviceProgramming(new EtherCatDeviceController(), _ => { }, _ => { });
            var replies = new List<IReceivedMessage>();
            var query = (SendQueryMessage)programming.GetQueryLISTDWELLMessage(new MessageOptions(replies.Add));
            var validate = query.GetSourceMessage().CreateValidator();
            string sep = EtherCATHelper.SeparatorToStr;

            // One reply has three fields joined by EtherCATHelper's separator and the other is
            // null; each validation must still pass a reply on to the caller.
            validate(new ReceivedValidation(null, "1" + sep + "2" + sep + "3", new QueryMessage(query, 1)));
            validate(new ReceivedValidation(null, null, new QueryMessage(query, 2)));

            // Two replies, one per validation, whatever the shape of the answer.
            Assert.Equal(2, replies.Count);
        }
    }
}
