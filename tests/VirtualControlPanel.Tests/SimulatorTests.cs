/*
 * Runs the DC and AC simulator models through their message processors and checks the answers, the
 * error queue, list sequences, save and recall, and the timed output. `Template` finds each
 * command's text by matching handler delegates against a routine name, and `Ask` sends that text
 * and waits for a reply. Tests that use `SimulatorModel` call `Start` first and call `Stop` in a
 * finally block. The other tests build a model and processor directly and call `ProcessMessage`
 * synchronously, reaching private members through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using App.Curves;
using VirtualControlPanel.Communications.Simulator;
using VirtualControlPanel.Communications.Simulator.Interfaces;
using VirtualControlPanel.Products.Enums;
using Xunit;

namespace VirtualControlPanel.Tests
{
    /// <summary>
    /// Drives the simulator as 007's SimulatorClient does. Commands are the model's own templates,
    /// found in its handler table by the routine they run (the templates are placeholders).
    /// </summary>
    public class SimulatorTests
    {
        /// <summary>
        /// Every expected answer is the bare value with this terminator appended.
        /// </summary>
        private static readonly string Terminator = Localization.StringTable.StringSlot2();

        private static string Template(IModel model, string routine)
        {
            // Each handler's four delegates are checked, and a delegate's Target must itself be a
            // Delegate whose method name equals the routine. `First` throws if no handler matches,
            // so a renamed routine fails the test at this point.
            return model.GetHandlers().OfType<ParameterMessageHandler>().First(handler =>
                new Delegate[] { handler.GetSetMessage(), handler.GetQueryMessage(), handler.GetSetMessageWithArgs(), handler.GetQueryMessageWithArgs() }
                    .Any(action => (action?.Target as Delegate)?.Method.Name == routine)).AssociatedMessage();
        }

        private static string Ask(ISimulator simulator, string message)
        {
            simulator.AddMessage(message);
            // The wait ends once any byte is ready or after 3 s, and the failure message names the
            // message that got no answer.
            Assert.True(SpinWait.SpinUntil(() => simulator.GetBytesToRead() > 0, 3000), "no answer to " + message);
            return simulator.PollAvailableAnswer();
        }

        [Fact]
        public void DcModelAnswersItsIdentityAndReadsBackASetValue()
        {
            string idn = Identity.GenesysPlusDC();
            var model = new CurveFitter(idn, EInterface.GPIB);
            var simulator = new SimulatorModel(idn);
            simulator.Start();
            try
            {
                Assert.Equal(idn + Terminator, Ask(simulator, Template(model, "ReadSettingName")));
                // A set produces no answer, so it is sent without `Ask` and then read back by the
                // query.
                simulator.AddMessage(Template(model, "SetSetpoint") + " 5");
                Assert.Equal("5" + Terminator, Ask(simulator, Template(model, "QueryThreshold")));
                // Each part of a joined message gets its own argument.
                Assert.Equal("7" + Terminator, Ask(simulator, Template(model, "SetSetpoint") + " 7;" + Template(model, "QueryThreshold")));
                // The joined message produced exactly one answer, so nothing is left to read.
                Assert.Equal(0, simulator.GetBytesToRead());
            }
            finally
            {
                simulator.Stop();
            }
        }

        [Fact]
        public void DcErrorsAreQueuedOnlyWhileReportingIsOnAndTheErrorQueryReturnsThemInOrder()
        {
            string idn = Identity.GenesysPlusDC();
            var model = new CurveFitter(idn, EInterface.GPIB);
            var simulator = new SimulatorModel(idn);
            simulator.Start();
            try
            {
                string noError = "0,\"No error\"" + Terminator;
                string setVoltage = Template(model, "SetSetpoint");
                string errorQuery = Template(model, "Fail");

                simulator.AddMessage(setVoltage + " 99999");
                simulator.AddMessage(Template(model, "ResetDevice"));
                // The error from the out-of-range set does not survive the reset routine, so the
                // first query gets the no-error reply.
                Assert.Equal(noError, Ask(simulator, errorQuery));

                simulator.AddMessage(setVoltage + " 99999");
                simulator.AddMessage(setVoltage + " 1 2");
                // The range error and the argument-count error come back oldest first, and once
                // the queue is empty the no-error reply follows.
                Assert.Equal(Localization.StringTable.StringSlot87() + Terminator, Ask(simulator, errorQuery));
                Assert.Equal(Localization.StringTable.StringSlot41() + Terminator, Ask(simulator, errorQuery));
                Assert.Equal(noError, Ask(simulator, errorQuery));

                for (int i = 0; i < 11; i++)
                {
                    simulator.AddMessage(setVoltage + " 99999");
                }
                // Of the 11 errors sent, only 10 entries come back: nine range errors and then the
                // -350 overflow entry, after which the queue reads empty.
                var errors = Enumerable.Range(0, 10).Select(i => Ask(simulator, errorQuery)).ToList();
                Assert.Equal(Localization.StringTable.StringSlot87() + Terminator, errors[8]);
                Assert.Equal("-350,\"Queue Overflow; address 6\"" + Terminator, errors[9]);
                Assert.Equal(noError, Ask(simulator, errorQuery));
            }
            finally
            {
                simulator.Stop();
            }
        }

        [Fact]
        public void DcSequenceRunsItsCycleCountAgainAfterARestart()
        {
            // Two points of 0.01 s each, with values 1 and 2. A full run raises Stopped once, and
            // after `Restart` it must be able to run and stop again.
            var runner = new IndexSequencer(new SequenceData(new[] { new ValuePoint(0.01, 1), new ValuePoint(0.01, 2) }, true, 1));
            int stops = 0;
            // The count is changed with `Interlocked` and read with `Volatile`, because the
            // handler may fire on the sequencer's thread.
            runner.AddStoppedHandler((s, e) => Interlocked.Increment(ref stops));
            try
            {
                runner.TryAdvance();
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref stops) == 1, 2000));
                runner.Restart();
                runner.TryAdvance();
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref stops) == 2, 2000));
            }
            finally { runner.Stop(); }
        }

        [Fact]
        public void DcVoltageListSequenceStepsThroughItsPointsOnEachTrigger()
        {
            string idn = Identity.GenesysPlusDC();
            var model = new CurveFitter(idn, EInterface.GPIB);
            var simulator = new SimulatorModel(idn);
            simulator.Start();
            try
            {
                string voltage = Template(model, "QueryThreshold");
                // This loads a three-point list (3, 6, 9), each point held 0.02 s, and then runs
                // the routine that checks modes before any trigger is sent.
                simulator.AddMessage(Template(model, "ApplyBoundedSamples") + " 3,6,9");
                simulator.AddMessage(Template(model, "ApplySampleValues") + " 0.02,0.02,0.02");
                simulator.AddMessage(Template(model, "CheckModes"));
                foreach (string point in new[] { "3", "6", "9" })
                {
                    simulator.AddMessage(Template(model, "StartDevice"));
                    // The query is repeated until the step lands, because the step happens
                    // asynchronously; each `Ask` also waits up to 3 s on its own.
                    Assert.True(SpinWait.SpinUntil(() => Ask(simulator, voltage) == point + Terminator, 2000), "no step to " + point);
                    // Each step holds its point 0.02 s; a trigger is taken only once it has ended.
                    Thread.Sleep(200);
                }
            }
            finally
            {
                simulator.Stop();
            }
        }

        private static object CallPrivate(CurveFitter model, string method, int slot)
        {
            // Calls a private instance method that takes one int slot and returns its result
            // boxed; `LoadConfiguration` returns a bool.
            return typeof(CurveFitter).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, new object[] { slot });
        }

        /// <summary>
        /// The model and its processor are built as SimulatorModel builds them.
        /// </summary>
        [Fact]
        public void DcInactiveModelSkipsAQueryInsteadOfThrowing()
        {
            var model = new CurveFitter(Identity.GenesysPlusDC(), EInterface.GPIB);
            IModelBinder processor = new ActiveMessageProcessor(model, model.GetHandlers());
            processor.ProcessMessage(Template(model, "SetBitPosition") + " 7", model);
            processor.ProcessMessage(Template(model, "QueryThreshold"), model);
            // After `SetBitPosition` 7 the query runs without throwing and produces no bytes at
            // all.
            Assert.Equal(0, processor.GetBytesToRead());
        }

        [Fact]
        public void DcSaveAndRecallThroughTheModelsSlotMethods_SlotArgumentsArePlaceholders()
        {
            var model = new CurveFitter(Identity.GenesysPlusDC(), EInterface.GPIB);
            IModelBinder processor = new ActiveMessageProcessor(model, model.GetHandlers());
            string setVoltage = Template(model, "SetSetpoint");

            processor.ProcessMessage(setVoltage + " 5", model);
            CallPrivate(model, "SaveConfiguration", 2);
            processor.ProcessMessage(setVoltage + " 7", model);
            // Loading slot 3, where nothing was saved, returns false; loading slot 2 returns true
            // and restores the 5 saved there, replacing the 7.
            Assert.False((bool)CallPrivate(model, "LoadConfiguration", 3));
            Assert.True((bool)CallPrivate(model, "LoadConfiguration", 2));
            processor.ProcessMessage(Template(model, "QueryThreshold"), model);
            Assert.Equal("5" + Terminator, processor.PollAvailableAnswer());
        }

        [Fact]
        public void DcOutputReachesTheSetVoltageOnTheTimer_OutputOnSetInItsFieldAsTheOnArgumentIsAPlaceholder()
        {
            var model = new CurveFitter(Identity.GenesysPlusDC(), EInterface.GPIB);
            IModelBinder processor = new ActiveMessageProcessor(model, model.GetHandlers());
            string measured = Template(model, "ReportAutoValueShort");
            typeof(CurveFitter).GetField("AutoMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(model, true);

            processor.ProcessMessage(Template(model, "SetSetpoint") + " 5", model);
            processor.ProcessMessage(measured, model);
            // Before the simulation timer runs, the measured value is still 0 even though the
            // setpoint is 5.
            Assert.Equal("0" + Terminator, processor.PollAvailableAnswer());
            model.StartSimulation();
            try
            {
                // Each attempt sends the query and reads its answer, and attempts continue for up
                // to 2 s until the reading reaches 5.
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    processor.ProcessMessage(measured, model);
                    return processor.PollAvailableAnswer() == "5" + Terminator;
                }, 2000));
            }
            finally
            {
                model.StopSimulation();
            }
        }

        /// <summary>
        /// SimulatorModel builds the AC model and its processor only for a GenesysPlusAC series,
        /// which 016's IDN resolution never gives; they are built here as SimulatorModel does.
        /// </summary>
        [Fact]
        public void AcModelRunsMessageOnlyHandlersOnTheChannelTheCommandNames()
        {
            var model = new CommandHandler2(Identity.GenesysPlusAC(), EInterface.GPIB);
            IModelBinder processor = new ErrorClearingProcessor(model, model.GetHandlers());

            processor.ProcessMessage(Template(model, "SetLevel") + " 42", model);
            // On the AC model the set writes nothing to the answer buffer.
            Assert.Equal(0, processor.GetBytesToRead());
            processor.ProcessMessage(Template(model, "QueryLevel2"), model);
            string answer = "42" + Terminator;
            // The byte count equals the answer's character count, and the buffer is empty after
            // one poll, so the next poll returns null.
            Assert.Equal(answer.Length, processor.GetBytesToRead());
            Assert.Equal(answer, processor.PollAvailableAnswer());
            Assert.Null(processor.PollAvailableAnswer());
        }
    }
}
