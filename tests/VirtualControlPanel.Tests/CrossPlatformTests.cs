/*
 * Tests the cross-platform services (script runner, terminal handlers, device tester, reconnect
 * helper, waveforms, chart, faults, feature gates) partly against a scripted SCPI peer on the
 * loopback address and partly as pure calculations. A device test builds the peer with Device(),
 * connects through AccessHelper with Connect(), and releases that connection in a finally block so
 * the next test, which listens on the same port, starts without it. Events raised on other threads
 * are gathered in concurrent queues or TaskCompletionSources, and each wait races a Task.Delay so
 * that a missing event fails the assert instead of hanging the run.
 */
extern alias DeviceAccess;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DeviceAccess::DeviceProgramming;
using DeviceAccess::VirtualControlPanel.DeviceAccess;
using DeviceAccess::VirtualControlPanel.DeviceAccess.PublicMessages;
using FenleVik.CoreHelpers.BootstrapCore;
using ERegister = FenleVik.CoreHelpers.Enums.ERegister;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.Scripting;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.CrossPlatform.Services.AutoCompleteWords;
using VirtualControlPanel.CrossPlatform.Services.DeviceTester;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using VirtualControlPanel.CrossPlatform.Services.ReconnectHelper;
using VirtualControlPanel.CrossPlatform.Services.Scripting;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Errors;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using VirtualControlPanel.CrossPlatform.Services.Terminal;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using Xunit;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Each device test disposes its peer with a using declaration, which closes the listener once
    /// the test method ends.
    /// </summary>
    public class CrossPlatformTests
    {
        /// <summary>
        /// Passed as the address to GetDeviceAccess and also returned by the peer as the answer to
        /// compact Command031.
        /// </summary>
        private const int DeviceAddress = 6;
        /// <summary>
        /// Also a key in the peer's answers, so that a script or terminal query of it gets "5.000"
        /// back.
        /// </summary>
        private const string VoltageQuery = "MEAS:VOLT?";

        /// <summary>
        /// A Genesys+ DC on 127.0.0.1:8003 (ScpiPeer) that also answers the script's query.
        /// </summary>
        private static ScpiPeer Device()
        {
            // Keys are the exact texts that the listings produce, so a sent line matches only if
            // it equals the listing's content character for character.
            var compact = new CompactListings();
            var standard = new StandardListings();
            // The identity answers come from both the compact and the standard listings, so the
            // peer replies whichever listing the connection uses.
            var answers = new Dictionary<string, string>
            {
                [compact.Command031().GetContent()] = DeviceAddress.ToString(),
                [compact.Command014().GetContent()] = Identity.GenesysPlusDC(),
                [standard.Command014().GetContent()] = Identity.GenesysPlusDC(),
                [standard.Command193().GetContent()] = DeviceAccess::Strings.StringTable.GetCachedString645(),
                [standard.Command090().GetContent()] = "5.000",
                [VoltageQuery] = "5.000",
            };
            // A line with no entry gets null from the handler, meaning the peer sends no answer to
            // it; commands such as "VOLT 5" are only recorded in Lines.
            return new ScpiPeer(line => answers.TryGetValue(line, out var answer) ? answer : null);
        }

        private static Task<IDeviceAccess> Connect() =>
            AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"));

        /// <summary>
        /// Build runs before the runner is made so that the runner receives the parsed
        /// instructions; every event becomes one short string, which lets a test compare the whole
        /// sequence with a single Assert.Equal.
        /// </summary>
        private static ScriptRunner Runner(IDeviceAccess access, ConcurrentQueue<string> events, params string[] lines)
        {
            var script = new Script(lines, ELanguage.SCPI);
            script.Build();
            var runner = new ScriptRunner(script, access);
            // The runner may raise its events off the test thread, hence the ConcurrentQueue,
            // which also keeps them in the order raised.
            runner.ScriptBeginEvent += (s, e) => events.Enqueue("begin");
            runner.ExecutingStepEvent += (s, e) => events.Enqueue("executing " + e.Instruction.Type);
            runner.CommandStepDoneEvent += (s, e) => events.Enqueue("command " + e.Instruction.Result);
            // Query results arrive as the received message, which is cast to ReceivedQueryMessage
            // to read the answer text.
            runner.QueryStepDoneEvent += (s, e) => events.Enqueue("query " + ((ReceivedQueryMessage)e.ReceivedMessage).GetAnswer());
            runner.DelayStepDoneEvent += (s, e) => events.Enqueue("delay " + e.Instruction.Result);
            runner.RepeatStepDoneEvent += (s, e) => events.Enqueue("repeat " + e.CurrentIteration);
            runner.ScriptCompleteEvent += (s, e) => events.Enqueue("complete");
            runner.ScriptCanceledEvent += (s, e) => events.Enqueue("canceled");
            return runner;
        }

        [Fact]
        public async Task ScriptRunnerRunsAScriptOnADeviceAndRaisesItsEventsInOrder()
        {
            using var peer = Device();
            var access = await Connect();
            try
            {
                var events = new ConcurrentQueue<string>();
                // The label marks the loop start; with "repeat top 1" the body runs twice, first
                // reporting iteration 1, then iteration 0, after which the script completes.
                var runner = Runner(access, events, "label top", "VOLT 5", VoltageQuery, "repeat top 1");
                var terminated = new TaskCompletionSource<bool>();
                // ScriptTerminatedEvent is not logged into the queue; it only ends the wait, and
                // it fires whether the run completed or was cancelled.
                runner.ScriptTerminatedEvent += (s, e) => terminated.TrySetResult(true);

                runner.Start();

                // The runner returns from Start at once; WhenAny against a 20 s delay returns the
                // terminated task only if the script finished in time.
                Assert.Same(terminated.Task, await Task.WhenAny(terminated.Task, Task.Delay(20000)));
                var pass = new[] { "executing Command", "command Succeeded", "executing Query", "query 5.000", "executing Repeat" };
                // Expected sequence traced: begin, one pass (command, query answered 5.000, repeat
                // step) followed by "repeat 1", the same pass again followed by "repeat 0", then
                // complete.
                Assert.Equal(new[] { "begin" }.Concat(pass).Append("repeat 1").Concat(pass).Append("repeat 0").Append("complete"), events);
                // Two passes of the body mean the peer must have received "VOLT 5" exactly twice;
                // Trim allows for a line terminator.
                Assert.Equal(2, peer.Lines.Count(line => line.Trim() == "VOLT 5"));
            }
            finally
            {
                // Runs even when an assert fails, so the connection does not carry over to the
                // next test.
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public async Task ScriptRunnerStopEndsADelayAndTheRun()
        {
            using var peer = Device();
            var access = await Connect();
            try
            {
                var events = new ConcurrentQueue<string>();
                // The 30 s delay is far longer than the 10 s wait below, so the test passes only
                // if the stop request cuts the delay short.
                var runner = Runner(access, events, "VOLT 5", "delay 30000", VoltageQuery);
                var terminated = new TaskCompletionSource<bool>();
                runner.ScriptTerminatedEvent += (s, e) => terminated.TrySetResult(true);
                runner.ExecutingStepEvent += (s, e) =>
                {
                    // The stop is scheduled 300 ms after the delay step begins and is not awaited,
                    // so it arrives while the runner sits in the delay.
                    if (e.Instruction.Type == EInstruction.Delay) Task.Delay(300).ContinueWith(_ => runner.RequestStop());
                };

                runner.Start();

                Assert.Same(terminated.Task, await Task.WhenAny(terminated.Task, Task.Delay(10000)));
                // A stopped delay reports Failed, then the run reports canceled instead of
                // complete, and no step after the delay is executed.
                Assert.Equal(new[] { "begin", "executing Command", "command Succeeded", "executing Delay", "delay Failed", "canceled" }, events);
                // Confirms the query after the delay never reached the device.
                Assert.DoesNotContain(peer.Lines, line => line.Trim() == VoltageQuery);
            }
            finally
            {
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public async Task TerminalHandlersTurnSentAndReceivedMessagesIntoEntries()
        {
            using var peer = Device();
            var access = await Connect();
            try
            {
                // The terminal messages are built by the connected programming object; the second
                // argument is passed as null in both.
                var set = access.Programming.GetSetTerminalMessage("VOLT 5", null);
                var query = access.Programming.GetQueryTerminalMessage(VoltageQuery, null);
                // A successful query reply carrying the answer "5.000" and its raw text with CR
                // LF; the acknowledgement below carries no text.
                var answer = new ReceivedQueryMessage("5.000", "5.000\r\n", null, null, true, DateTime.Now, DateTime.Now);
                var ack = new ReceivedSetMessage(null, null, true, DateTime.Now, DateTime.Now);

                // Each tuple pairs a language with an interface; the resolver must give a handler
                // for all three, and each must format entries the same way.
                foreach (var (language, face) in new[] { (ELanguage.SCPI, EInterface.LAN), (ELanguage.SCPI, EInterface.GPIB), (ELanguage.GEN, EInterface.RS) })
                {
                    var handler = TerminalHandlerResolver.ResolveHandler(language, face);
                    handler.ShowCommandsCheked = true;
                    handler.ShowResponsesCheked = true;
                    // Sent messages show with the "Client : " prefix and replies with "Power
                    // Supply : "; each message yields exactly one entry.
                    Assert.Equal("Client : VOLT 5", Assert.Single(handler.ConvertMessageToTerminalEntry(set)).FullName);
                    Assert.Equal("Client : " + VoltageQuery, Assert.Single(handler.ConvertMessageToTerminalEntry(query)).FullName);
                    Assert.Equal("Power Supply : 5.000", Assert.Single(handler.ConvertMessageToTerminalEntry(answer)).FullName);
                    // A plain set acknowledgement has nothing to show, so it yields no entry even
                    // with responses shown.
                    Assert.Empty(handler.ConvertMessageToTerminalEntry(ack));

                    // With responses hidden only the reply is dropped; commands still appear
                    // because ShowCommandsCheked stays true.
                    handler.ShowResponsesCheked = false;
                    Assert.Empty(handler.ConvertMessageToTerminalEntry(answer));
                    Assert.Single(handler.ConvertMessageToTerminalEntry(set));
                }
                // GENCustom on LAN has no handler, so callers must be ready for null.
                Assert.Null(TerminalHandlerResolver.ResolveHandler(ELanguage.GENCustom, EInterface.LAN));
            }
            finally
            {
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public void RegistersTerminalShowsAReplyAndDecodesItsRegisters()
        {
            // Registers over Modbus resolves to a handler whose entries can decode the register
            // values in several ways.
            var handler = TerminalHandlerResolver.ResolveHandler(ELanguage.Registers, EInterface.Modbus);
            handler.ShowCommandsCheked = true;
            handler.ShowResponsesCheked = true;
            // Register values arrive joined by "~"; the entry shows them separated by a space.
            var reply = new ReceivedQueryMessage("4464~1", "4464~1", null, null, true, DateTime.Now, DateTime.Now);

            var entry = Assert.Single(handler.ConvertMessageToTerminalEntry(reply));

            // "4464~1" becomes the text "4464 1".
            Assert.Equal("4464 1", entry.Text);
            Assert.True(entry.DecondeVisible);
            // As a 32-bit value the second register is the high word: 1 × 65536 + 4464 = 70000.
            entry.ParseRegistersAsUint32Command.Execute(null);
            Assert.Equal("70000", entry.Text);
            entry.ParseRegistersAsUint16Command.Execute(null);
            // Two registers do not fit one 16-bit value, so the entry flags the value as invalid.
            Assert.True(entry.IsInvalidValue);
            entry.ParseRegistersAsValueCommand.Execute(null);
            // Returning to the plain view restores the original text and clears the invalid flag.
            Assert.Equal("4464 1", entry.Text);
            Assert.False(entry.IsInvalidValue);

            var lan = TerminalHandlerResolver.ResolveHandler(ELanguage.SCPI, EInterface.LAN);
            lan.ShowResponsesCheked = true;
            // The same reply in a SCPI over LAN terminal offers no decoding.
            Assert.False(Assert.Single(lan.ConvertMessageToTerminalEntry(reply)).DecondeVisible);
        }

        [Fact]
        public async Task DeviceTesterPassesTheDeviceThatAnswersItsIdentity()
        {
            using var peer = Device();
            var info = new GroupInfo("LAN", "127.0.0.1");
            // A unit whose expected identity matches what the peer answers.
            var lan = new LANDeviceExtendedUnit(new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), Identity.GenesysPlusDC(), DeviceAddress, info, 1);
            // Same address and connection as lan, but built with a different argument to the
            // identity helper, so its expected identity differs from the peer's answer and it must
            // fail.
            var wrong = new LANDeviceExtendedUnit(new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), Identity.GenesysPlusDC("30"), DeviceAddress, info, 2);
            // The simulator cannot identify: its command words are placeholders.
            var simulator = new SimulatorDeviceExtendedUnit(new SimulatorDevice(ESeries.GenesysPlusDC, Identity.GenesysPlusDC()), null, DeviceAddress, info, 3);
            // The three units are tested together; TestCompleteEvent hands over only those that
            // passed.
            var tester = new DeviceTester(new IDevicePropModel[] { lan, wrong, simulator });
            var done = new TaskCompletionSource<IEnumerable<IDevicePropModel>>();
            tester.TestCompleteEvent += (s, e) => done.TrySetResult(e.DevicesPassedTest);

            tester.StartTest();

            Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(60000)));
            // Exactly one unit passes, and it is the same instance that was passed in, not a copy.
            Assert.Same(lan, Assert.Single(await done.Task));
            // After the test the tester has released its connection to the peer address.
            Assert.DoesNotContain("127.0.0.1", AccessHelper.GetConnectionStatus());
        }

        [Fact]
        public async Task ReconnectHelperReconnectsOrStopsWhenCancelled()
        {
            var info = new GroupInfo("LAN", "127.0.0.1");
            var simulator = new SimulatorDeviceExtendedUnit(new SimulatorDevice(ESeries.GenesysPlusDC, Identity.GenesysPlusDC()), null, DeviceAddress, info, 1);
            var cancelled = new TaskCompletionSource<bool>();
            var stopping = new ReconnectHelper(simulator);
            // Succeeded is captured so the cancelled attempt can be told apart from a successful
            // one.
            stopping.ReconnectCompleteEvent = (s, e) => cancelled.TrySetResult(e.Succeeded);
            stopping.StartReconnect();
            // Publishing CancelReconnectEvent through the shared event aggregator stops the
            // running reconnect attempt.
            EventsManager.Instance.eventHanlder.GetEvent<CancelReconnectEvent>().Publish(true);
            Assert.Same(cancelled.Task, await Task.WhenAny(cancelled.Task, Task.Delay(10000)));
            // A cancelled reconnect completes with Succeeded false rather than never completing.
            Assert.False(await cancelled.Task);

            using var peer = Device();
            var lan = new LANDeviceExtendedUnit(new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), Identity.GenesysPlusDC(), DeviceAddress, info, 2);
            var reconnected = new TaskCompletionSource<IDeviceAccess>();
            // With the peer now listening, the LAN unit's reconnect succeeds and hands back the
            // new access as Manager.
            var helper = new ReconnectHelper(lan);
            helper.ReconnectCompleteEvent = (s, e) => reconnected.TrySetResult(e.Manager);
            helper.StartReconnect();
            Assert.Same(reconnected.Task, await Task.WhenAny(reconnected.Task, Task.Delay(20000)));
            var access = await reconnected.Task;
            Assert.NotNull(access);
            // The reconnected access is registered with AccessHelper like any other and must be
            // removed here.
            AccessHelper.Remove(access.Key);
        }

        [Fact]
        public void ScriptPrefixesAreReadInAnyCase()
        {
            // The keywords are written in mixed and upper case here; all three must still parse.
            var script = new Script(new[] { "Label top", "VOLT 5", "DELAY 100", "Repeat top 2" }, ELanguage.SCPI);
            Assert.True(script.Build());
            var instructions = script.GetInstructions().ToList();
            Assert.Equal("top", instructions[0].Value);
            // The delay value is read as whole milliseconds.
            Assert.Equal(100, ((DelayInstruction)instructions[2]).Delay);
            Assert.Equal(2, ((RepeatInstruction)instructions[3]).Repeat);
        }

        [Fact]
        public void ScriptBuildsLabelsDelaysRepeatsAndDeviceLines()
        {
            var script = new Script(new[]
            {
                "// ramp",
                "label top",
                "VOLT 5 // set",
                "delay 100",
                "MEAS:VOLT?",
                "repeat top 2",
            }, ELanguage.SCPI);

            Assert.True(script.Build());
            var instructions = script.GetInstructions().ToList();
            Assert.Equal(new[] { EInstruction.Label, EInstruction.Command, EInstruction.Delay, EInstruction.Query, EInstruction.Repeat },
                instructions.Select(i => i.Type));
            Assert.Equal("top", instructions[0].Value);
            // The trailing "// set" is removed but surrounding spaces may remain, hence Trim.
            Assert.Equal("VOLT 5", instructions[1].Value.Trim());
            Assert.Equal(100, ((DelayInstruction)instructions[2]).Delay);
            // A line ending in "?" is classed as a query, the others as commands.
            Assert.Equal("MEAS:VOLT?", instructions[3].Value);
            var repeat = (RepeatInstruction)instructions[4];
            Assert.Equal("top", repeat.TargetLabel);
            Assert.Equal(2, repeat.Repeat);
            // Every line gets an error holder even when valid; a successful build leaves them all
            // empty.
            Assert.All(script.GetErrors(), e => Assert.Empty(e.GetErrors()));
        }

        [Fact]
        public void ScriptReportsEachWrongLineByNumber()
        {
            var script = new Script(new[] { "VOLT 5", "delay x", "repeat nowhere", "label top", "label top" }, ELanguage.SCPI);

            Assert.False(script.Build());
            var lines = script.GetErrors().OfType<ErrorLine>().ToList();
            // One ErrorLine per input line, in order, so index i holds the errors of line i + 1.
            Assert.Equal(5, lines.Count);
            Assert.Empty(lines[0].GetErrors());
            Assert.Equal("Line number 2: Delay argument 'x' is not valid.", Assert.Single(lines[1].GetErrors()));
            Assert.Equal("Line number 3: The Label 'nowhere' is not labeled.", Assert.Single(lines[2].GetErrors()));
            Assert.Empty(lines[3].GetErrors());
            // The duplicate is reported on the second definition, not on the first.
            Assert.Contains("already exists", Assert.Single(lines[4].GetErrors()));
        }

        [Fact]
        public void ScriptWithoutDeviceLinesIsBlockedAndRegisterLinesFollowTheLanguage()
        {
            // Only a label and a delay, with nothing sent to the device.
            var idle = new Script(new[] { "label top", "delay 10" }, ELanguage.SCPI);
            Assert.False(idle.Build());
            // The first error for this script blocks the run rather than only warning.
            Assert.True(idle.GetErrors().First().ShouldBlock());

            // In the Registers language the word count decides the kind: three words make a read,
            // more make a write, and "1 x" with only two words yields no instruction and fails the
            // build.
            var registers = new Script(new[] { "1 x 40", "1 x 40 5 6", "1 x" }, ELanguage.Registers);
            Assert.False(registers.Build());
            var instructions = registers.GetInstructions().ToList();
            Assert.Equal(EInstruction.Query, instructions[0].Type);
            // The second word is not kept; the remaining words are joined with "~".
            Assert.Equal("1~40", instructions[0].Value);
            // ToString shows the same values separated by a space, as the register terminal does.
            Assert.Equal("1 40", instructions[0].ToString());
            Assert.Equal(EInstruction.Command, instructions[1].Type);
            Assert.Equal("1~40~5~6", instructions[1].Value);
            Assert.Equal(2, instructions.Count);
        }

        [Fact]
        public void TabFeaturesResolverGivesTheTabForAWord()
        {
            var scpi = new TabFeaturesResolver(ESeries.GenesysPlusDC, ELanguage.SCPI, EInterface.LAN);
            // Each feature word maps to the tab that holds it.
            Assert.Equal(EView.Protection, scpi.GetViewType("OVP"));
            Assert.Equal(EView.Sequencer, scpi.GetViewType("Sequencer"));
            Assert.Equal(EView.Miscellaneous, scpi.GetViewType("LAN Reset"));
            // Words match case-sensitively, so "ovp" finds nothing.
            Assert.Null(scpi.GetViewType("ovp"));

            // "LAN Reset" belongs to the LAN interface only; over RS it has no tab.
            Assert.Null(new TabFeaturesResolver(ESeries.GenesysPlusDC, ELanguage.SCPI, EInterface.RS).GetViewType("LAN Reset"));
            var gen = new TabFeaturesResolver(ESeries.GenesysPlusDC, ELanguage.GEN, EInterface.LAN);
            // Under the GEN language the words differ: "Volt" exists and leads to the Control tab,
            // while Sequencer is absent.
            Assert.Equal(EView.Control, gen.GetViewType("Volt"));
            Assert.Null(gen.GetViewType("Sequencer"));
            // For this series, language and interface the resolver has no words at all.
            Assert.Empty(new TabFeaturesResolver(ESeries.GenesysPlusAC, ELanguage.SCPI, EInterface.LAN).GetWords());
        }

        [Fact]
        public void ChartRepositoryKeepsEveryPointAndThinsTheVisibleListByScale()
        {
            var chart = new ChartRepository();
            // Time per division is given in milliseconds, one minute here.
            chart.UpdateTimePerDivision(60 * 1000);
            foreach (var value in new[] { 1.234, 2.0, 3.0, 4.0, 5.0 })
            {
                chart.AddMeasuredVoltageValue(value);
            }

            // At one minute per division only points a second apart are drawn after the first two.
            Assert.Equal(new[] { 1.23, 2.0 }, chart.MeasuredVoltageList.Select(p => p.Item1));

            chart.UpdateTimePerDivision(1000);
            chart.ClearAndFillVoltagelines();
            // After a smaller scale and a refill all five points return, so the repository keeps
            // every point added, rounded to two decimals (1.234 becomes 1.23), and only the
            // visible list is thinned.
            Assert.Equal(new[] { 1.23, 2.0, 3.0, 4.0, 5.0 }, chart.MeasuredVoltageList.Select(p => p.Item1));
            // Only measured voltages were added, so the programmed list stays empty.
            Assert.Empty(chart.ProgrammedVoltageList);

            // ClearAll drops the stored points as well, so the refill finds nothing.
            chart.ClearAll();
            chart.ClearAndFillVoltagelines();
            Assert.Empty(chart.MeasuredVoltageList);
        }

        [Fact]
        public void WaveformRuntimeValuesWithoutAPhaseOrDurationAreNumbers()
        {
            // Traced from the expected values: this sawtooth rises from start − amplitude to start
            // + amplitude over the 1000 ms period, so at 100 ms it gives 4 + 2 × 0.1 = 4.2.
            Assert.Equal(4.2, new SawtoothWaveformFunction(EWaveformMode.Voltage, 5, 5, 1, 1000, 1).GetValue(100).Value, 6);
            // With a 0.25 duty cycle the first 250 ms are high, so at 100 ms the value is start +
            // amplitude = 6.
            Assert.Equal(6, new SquareWaveformFunction(EWaveformMode.Voltage, 5, 5, 1, 1000, 1, 0.25).GetValue(100).Value, 6);
            // With zero duration a linear wave is already at its end value.
            Assert.Equal(20, new LinearWaveformFunction(EWaveformMode.Voltage, 0, 20, 0).GetValue(0).Value);
        }

        [Fact]
        public void WaveformFunctionsGiveTheirPointsForAPeriod()
        {
            // A 1 Hz sine over 1000 ms gives one point per millisecond, 1000 in all.
            var sine = new SineWaveformFunction(EWaveformMode.Voltage, 10, 10, 2, 1000, 1);
            Assert.Equal(1000, sine.Points.Count());
            // At a quarter period the sine peaks at 10 + 2 = 12 and at three quarters bottoms at
            // 8.
            Assert.Equal(12, sine.Points.ElementAt(250).Value, 6);
            Assert.Equal(8, sine.Points.ElementAt(750).Value, 6);
            Assert.Equal(12, sine.GetValue(250).Value, 6);

            // The square is high (6) before 250 ms and low (4) after, as the duty cycle gives.
            var square = new SquareWaveformFunction(EWaveformMode.Voltage, 5, 5, 1, 1000, 1, 0.25, 0);
            Assert.Equal(6, square.Points.ElementAt(100).Value, 6);
            Assert.Equal(4, square.Points.ElementAt(500).Value, 6);

            // The triangle peaks at 6 after a quarter period and is back at its centre of 5 at
            // half the period.
            var triangle = new TriangleWaveformFunction(EWaveformMode.Current, 5, 5, 1, 1000, 1, 0);
            Assert.Equal(6, triangle.Points.ElementAt(250).Value, 6);
            Assert.Equal(5, triangle.Points.ElementAt(500).Value, 6);

            // At half the period the sawtooth passes its centre of 5, and it rises through the
            // period.
            var sawtooth = new SawtoothWaveformFunction(EWaveformMode.Voltage, 5, 5, 1, 1000, 1, 0);
            Assert.Equal(5, sawtooth.Points.ElementAt(500).Value, 6);
            Assert.True(sawtooth.Points.ElementAt(100).Value < sawtooth.Points.ElementAt(400).Value);

            // The preview never goes below zero and a cap cuts it at the device's limit.
            var capped = new SineWaveformFunction(EWaveformMode.Voltage, 1, 1, 5, 1000, 1, 0, 3);
            // The sine would swing from −4 to 6; the cap of 3 flattens the top and zero floors the
            // bottom.
            Assert.Equal(3, capped.Points.Max(p => p.Value));
            Assert.Equal(0, capped.Points.Min(p => p.Value));
            // A 2 ms duration yields no points at all.
            Assert.Empty(new SineWaveformFunction(EWaveformMode.Voltage, 1, 1, 5, 2, 1).Points);

            // Rated is a static value and stays set for any later code that reads it.
            ChartWaveformCreator.Rated = 10;
            var linear = new LinearWaveformFunction(EWaveformMode.Voltage, 0, 20, 4000);
            // 0 to 20 over 4000 ms gives a point every 2 ms including both ends: 4000 / 2 + 1 =
            // 2001, the last at 4000 ms with the full 20.
            Assert.Equal(2001, linear.Points.Count());
            Assert.Equal(20, linear.Points.Last().Value, 6);
            Assert.Equal(4000, linear.Points.Last().Time);
        }

        [Fact]
        public async Task WaveformHelperSerialisesWaveformsAndReadsThemBackWithinTheDeviceLimit()
        {
            using var peer = Device();
            // The access is registered with the dynamic container right after, because reading a
            // wave back resolves the device through it to find its limit.
            var access = await AccessHelper.GetDeviceAccess(DeviceAddress, new LANDevice(ESeries.GenesysPlusDC, "127.0.0.1"), true);
            // As the program's dynamic container does once a device is connected.
            ContainerManager.InitializeDynamic(new[] { new DynamicRegister(ERegister.Instance, access, typeof(IDeviceAccess)) });
            try
            {
                var sine = new SineWaveformFunction(EWaveformMode.Voltage, 10, 12, 15, 1000, 2, 90);
                var square = new SquareWaveformFunction(EWaveformMode.Voltage, 1, 1, 0.5, 500, 4, 0.25, 0);

                // The three booleans end up as auto-repeat true, end with output off false, and
                // start with output on true, as the reads below show.
                var groups = WaveformHelper.SerializedWaveformStructure(
                    new[] { new WaveformFunction(sine, 1), new WaveformFunction(square, 2) }, EWaveformMode.Voltage, "INF", true, false, true).ToList();

                // Two groups for the two waves, then one each for mode, counter, auto-repeat,
                // start with output on and end with output off.
                Assert.Equal(7, groups.Count);
                var readSine = Assert.IsType<SineWaveformFunction>(WaveformHelper.DeserializeWaveform(groups[0], EWaveformMode.Voltage));
                Assert.Equal((10.0, 12.0, 15.0, 1000UL, 2.0, 90.0), (readSine.Start, readSine.End, readSine.Amplitude, readSine.Duration, readSine.Frequency, readSine.Phase));
                // Read back for the connected 20 V unit, the points stop at its 21 V limit.
                Assert.True(sine.Points.Max(p => p.Value) > 21);
                // The original sine goes above 21, but read back for the connected unit its points
                // are cut at 21.
                Assert.Equal(21, readSine.Points.Max(p => p.Value));
                var readSquare = Assert.IsType<SquareWaveformFunction>(WaveformHelper.DeserializeWaveform(groups[1], EWaveformMode.Voltage));
                Assert.Equal((0.25, 4.0, 500UL), (readSquare.DutyCycle, readSquare.Frequency, readSquare.Duration));
                Assert.Equal(EWaveformMode.Voltage, WaveformHelper.DeserializeMode(groups[2]));
                Assert.Equal("INF", WaveformHelper.DeserializeCounter(groups[3]));
                Assert.True(WaveformHelper.DeserializeAutoRepeat(groups[4]));
                Assert.True(WaveformHelper.DeserializeStartWithOutputOn(groups[5]));
                Assert.False(WaveformHelper.DeserializeEndWithOutputOff(groups[6]));
                // Without its duty cycle entry the square group cannot be read back, and the
                // result is null rather than a wave with a default.
                Assert.Null(WaveformHelper.DeserializeWaveform(groups[1].Where(p => p.Key != WaveformHelper.DutyCyclePrefix), EWaveformMode.Voltage));
            }
            finally
            {
                // Clears the container registration so later code does not resolve this test's
                // access.
                ContainerManager.InitializeDynamic(null);
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public async Task WaveformManagerSendsADecimalPointUnderACommaCulture()
        {
            using var peer = Device();
            var access = await Connect();
            // Kept so the finally block can restore the culture of the thread.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // de-DE writes 1.5 as "1,5", so a value formatted with the current culture would
                // be sent with a comma.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var manager = new WaveformManager(new IWaveformFunction[] { new LinearWaveformFunction(EWaveformMode.Voltage, 1.5, 1.5, 1000) }, access);
                var stopped = new TaskCompletionSource<bool>();
                manager.WaveformStoppedEvent += (s, e) => stopped.TrySetResult(true);
                manager.StartWaveform();
                Assert.Same(stopped.Task, await Task.WhenAny(stopped.Task, Task.Delay(20000)));
                // Command066 with an empty argument gives the command text alone, used as the
                // prefix of each set line.
                var setPrefix = new StandardListings().Command066("").GetContent().Trim();
                // Waits for the set line to arrive at the peer, since the stop event may come
                // before the peer has recorded it.
                var line = peer.WaitFor(l => l.StartsWith(setPrefix));
                // Parsing with the invariant culture yields 1.5 only if the sent value used a
                // decimal point.
                Assert.Equal(1.5, double.Parse(line.Substring(setPrefix.Length), System.Globalization.CultureInfo.InvariantCulture));
            }
            finally
            {
                // Restores the culture even when an assert fails, so other tests parse numbers as
                // before.
                System.Globalization.CultureInfo.CurrentCulture = culture;
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public async Task WaveformManagerPlaysWaveformsOnTheDeviceWithinItsLimit()
        {
            using var peer = Device();
            var access = await Connect();
            try
            {
                // The first wave ramps 0 to 10 V over 300 ms, the second holds 30 V for 100 ms,
                // which is above the unit's limit.
                var manager = new WaveformManager(new IWaveformFunction[]
                {
                    new LinearWaveformFunction(EWaveformMode.Voltage, 0, 10, 300),
                    new LinearWaveformFunction(EWaveformMode.Voltage, 30, 30, 100),
                }, access);
                var stopped = new TaskCompletionSource<bool>();
                manager.WaveformStoppedEvent += (s, e) => stopped.TrySetResult(true);

                manager.StartWaveform();

                // StartWaveform returns while the wave is still playing.
                Assert.True(manager.IsWaveformRunning());
                Assert.Same(stopped.Task, await Task.WhenAny(stopped.Task, Task.Delay(20000)));
                Assert.False(manager.IsWaveformRunning());
                var setPrefix = new StandardListings().Command066("").GetContent().Trim();
                // Every set line the peer received, turned back into the value sent.
                var values = peer.Lines.Where(line => line.StartsWith(setPrefix)).Select(line => double.Parse(line.Substring(setPrefix.Length))).ToList();
                Assert.True(values.Count > 2);
                // The first step runs a millisecond or two after the start (10 V over 300 ms).
                Assert.InRange(values.First(), 0, 0.5);
                // The second wave asks for 30 V; the 20 V unit gets its 21 V limit instead.
                Assert.Equal(21, values.Last());
                // Both waves only rise or hold, and the cap keeps the last value at 21, so the
                // sent values must come out in ascending order.
                Assert.Equal(values.OrderBy(v => v), values);
            }
            finally
            {
                if (access != null) AccessHelper.Remove(access.Key);
            }
        }

        [Fact]
        public void WaveformTableRejectsAPointOutsideTheLimits()
        {
            var table = new WaveformTableService();
            // The table is made ready for four rows before any point is handled.
            table.Initialize(4);

            // Arguments are the value, time and row texts, then 20 and 0 as the value limits and
            // 100 and 1 as the other two limits.
            var good = table.HandlePoint("1.234", "10", "1", 20, 0, 100, 1);
            // The value is rounded to two decimals, 1.234 to 1.23.
            Assert.Equal(1.23, good.Y);
            Assert.Equal(10, good.X);
            table.HandlePoint("5", "20", "2", 20, 0, 100, 1);
            Assert.True(table.IsSequenceValid(20, 0, 100, 1));
            // Times add up along the table: 10, then 10 + 20 = 30.
            Assert.Equal(new[] { 10.0, 30 }, table.GetWave().Select(p => p.X));

            var high = table.HandlePoint("25", "10", "3", 20, 0, 100, 1);
            // 25 is above the limit of 20, so the point keeps its time but gets NaN as value and
            // the sequence becomes invalid.
            Assert.True(double.IsNaN(high.Y));
            Assert.Equal(10, high.X);
            Assert.False(table.IsSequenceValid(20, 0, 100, 1));

            // Empty texts clear row 3, which removes the bad point and makes the sequence valid
            // again.
            table.HandlePoint("", "", "3", 20, 0, 100, 1);
            Assert.True(table.IsSequenceValid(20, 0, 100, 1));
            // With an upper limit of 4 the 5 of row 2 no longer fits.
            Assert.False(table.IsSequenceValid(4, 0, 100, 1));
        }

        [Fact]
        public void FaultRegisterDecodesAValueIntoItsBitsNames()
        {
            // The register takes the reply as hexadecimal text and sets the cell of each set bit.
            var register = new GenesysPlusGENFaultRegister();

            // Each call returns the errors for bits that turned on with this value.
            var raised = register.UpdateRegister("4002").ToList();

            Assert.Equal(new[] { "AC", "POFF" }, register.Cells.Where(c => c != null && c.State).Select(c => c.Name));
            Assert.Equal(new[] { ErrorQueueResolver.ACError(), ErrorQueueResolver.POFFError() }, raised);
            // Only bits that newly turn on are reported again.
            Assert.Equal(new[] { ErrorQueueResolver.OVPError() }, register.UpdateRegister("4012"));
            // Zero turns every bit off and reports nothing.
            Assert.Empty(register.UpdateRegister("0"));
            Assert.DoesNotContain(register.Cells, c => c != null && c.State);

            // A reply that is not hexadecimal leaves the cells as they were.
            var zplus = new ZPlusGENFaultRegister();
            zplus.UpdateRegister("80");
            // "8G" is not hexadecimal, so nothing is reported and the cells keep the state from
            // "80".
            Assert.Empty(zplus.UpdateRegister("8G"));
            Assert.Equal(new[] { "INT" }, zplus.Cells.Where(c => c != null && c.State).Select(c => c.Name));
        }

        [Fact]
        public void SASHelperCurvePassesThroughItsFourPoints()
        {
            // A solar curve given by open-circuit voltage, short-circuit current and the maximum
            // power point.
            double voc = 60, isc = 10, vmp = 48, imp = 9;

            // At zero current the curve gives the open-circuit voltage; at Imp it gives Vmp; at
            // Isc it gives zero.
            Assert.Equal(voc, SASHelper.GetV(0, vmp, voc, isc, imp), 6);
            Assert.Equal(vmp, SASHelper.GetV(imp, vmp, voc, isc, imp), 6);
            Assert.Equal(0, SASHelper.GetV(isc, vmp, voc, isc, imp), 6);
            // GetI inverts GetV at the maximum power point, to four decimals.
            Assert.Equal(imp, SASHelper.GetI(vmp, vmp, voc, isc, imp), 4);
            // A current below Imp lies on the flat part of the curve, above Vmp.
            Assert.True(SASHelper.GetV(5, vmp, voc, isc, imp) > vmp);
        }

        [Fact]
        public void FeatureSupportedResolverGatesOnTheMainFirmware()
        {
            // Only the main firmware number differs between the two identities.
            var older = Identity.GenesysPlusDC(firmware: "2.105");
            var newer = Identity.GenesysPlusDC(firmware: "2.110");

            // 2.105 already has the watchdog but not PSINK or Bool, which 2.110 has.
            Assert.True(FeatureSupportedResolver.IsWatchdogSupported(older));
            Assert.False(FeatureSupportedResolver.IsPSINKSupported(older));
            Assert.False(FeatureSupportedResolver.IsBoolSupported(older));
            Assert.True(FeatureSupportedResolver.IsPSINKSupported(newer));
            Assert.True(FeatureSupportedResolver.IsBoolSupported(newer));
            // A main firmware of "1" lacks even the watchdog.
            Assert.False(FeatureSupportedResolver.IsWatchdogSupported(Identity.GenesysPlusDC(firmware: "1")));

            // The daisy-chain text holds versions after a colon, separated by commas; here the
            // second version decides, with 2.013 passing and 2.012 not, and a null text is not
            // supported.
            Assert.True(FeatureSupportedResolver.IsModbusResetSupportedDaisyChain("x:1.0,2.013"));
            Assert.False(FeatureSupportedResolver.IsModbusResetSupportedDaisyChain("x:1.0,2.012"));
            Assert.False(FeatureSupportedResolver.IsModbusResetSupportedDaisyChain(null));
        }
    }
}
