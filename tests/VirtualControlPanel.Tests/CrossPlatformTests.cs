using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.RegisterTree.FaultRegister.GEN;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.CrossPlatform.Services.AutoCompleteWords;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using VirtualControlPanel.CrossPlatform.Services.Scripting;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Errors;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.Products.Enums;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class CrossPlatformTests
    {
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
            Assert.Equal("VOLT 5", instructions[1].Value.Trim());
            Assert.Equal(100, ((DelayInstruction)instructions[2]).Delay);
            Assert.Equal("MEAS:VOLT?", instructions[3].Value);
            var repeat = (RepeatInstruction)instructions[4];
            Assert.Equal("top", repeat.TargetLabel);
            Assert.Equal(2, repeat.Repeat);
            Assert.All(script.GetErrors(), e => Assert.Empty(e.GetErrors()));
        }

        [Fact]
        public void ScriptReportsEachWrongLineByNumber()
        {
            var script = new Script(new[] { "VOLT 5", "delay x", "repeat nowhere", "label top", "label top" }, ELanguage.SCPI);

            Assert.False(script.Build());
            var lines = script.GetErrors().OfType<ErrorLine>().ToList();
            Assert.Equal(5, lines.Count);
            Assert.Empty(lines[0].GetErrors());
            Assert.Equal("Line number 2: Delay argument 'x' is not valid.", Assert.Single(lines[1].GetErrors()));
            Assert.Equal("Line number 3: The Label 'nowhere' is not labeled.", Assert.Single(lines[2].GetErrors()));
            Assert.Empty(lines[3].GetErrors());
            Assert.Contains("already exists", Assert.Single(lines[4].GetErrors()));
        }

        [Fact]
        public void ScriptWithoutDeviceLinesIsBlockedAndRegisterLinesFollowTheLanguage()
        {
            var idle = new Script(new[] { "label top", "delay 10" }, ELanguage.SCPI);
            Assert.False(idle.Build());
            Assert.True(idle.GetErrors().First().ShouldBlock());

            var registers = new Script(new[] { "1 x 40", "1 x 40 5 6", "1 x" }, ELanguage.Registers);
            Assert.False(registers.Build());
            var instructions = registers.GetInstructions().ToList();
            Assert.Equal(EInstruction.Query, instructions[0].Type);
            Assert.Equal("1~40", instructions[0].Value);
            Assert.Equal("1 40", instructions[0].ToString());
            Assert.Equal(EInstruction.Command, instructions[1].Type);
            Assert.Equal("1~40~5~6", instructions[1].Value);
            Assert.Equal(2, instructions.Count);
        }

        [Fact]
        public void TabFeaturesResolverGivesTheTabForAWord()
        {
            var scpi = new TabFeaturesResolver(ESeries.GenesysPlusDC, ELanguage.SCPI, EInterface.LAN);
            Assert.Equal(EView.Protection, scpi.GetViewType("OVP"));
            Assert.Equal(EView.Sequencer, scpi.GetViewType("Sequencer"));
            Assert.Equal(EView.Miscellaneous, scpi.GetViewType("LAN Reset"));
            Assert.Null(scpi.GetViewType("ovp"));

            Assert.Null(new TabFeaturesResolver(ESeries.GenesysPlusDC, ELanguage.SCPI, EInterface.RS).GetViewType("LAN Reset"));
            var gen = new TabFeaturesResolver(ESeries.GenesysPlusDC, ELanguage.GEN, EInterface.LAN);
            Assert.Equal(EView.Control, gen.GetViewType("Volt"));
            Assert.Null(gen.GetViewType("Sequencer"));
            Assert.Empty(new TabFeaturesResolver(ESeries.GenesysPlusAC, ELanguage.SCPI, EInterface.LAN).GetWords());
        }

        [Fact]
        public void ChartRepositoryKeepsEveryPointAndThinsTheVisibleListByScale()
        {
            var chart = new ChartRepository();
            chart.UpdateTimePerDivision(60 * 1000);
            foreach (var value in new[] { 1.234, 2.0, 3.0, 4.0, 5.0 })
            {
                chart.AddMeasuredVoltageValue(value);
            }

            // At one minute per division only points a second apart are drawn after the first two.
            Assert.Equal(new[] { 1.23, 2.0 }, chart.MeasuredVoltageList.Select(p => p.Item1));

            chart.UpdateTimePerDivision(1000);
            chart.ClearAndFillVoltagelines();
            Assert.Equal(new[] { 1.23, 2.0, 3.0, 4.0, 5.0 }, chart.MeasuredVoltageList.Select(p => p.Item1));
            Assert.Empty(chart.ProgrammedVoltageList);

            chart.ClearAll();
            chart.ClearAndFillVoltagelines();
            Assert.Empty(chart.MeasuredVoltageList);
        }

        [Fact]
        public void WaveformFunctionsGiveTheirPointsForAPeriod()
        {
            var sine = new SineWaveformFunction(EWaveformMode.Voltage, 10, 10, 2, 1000, 1);
            Assert.Equal(1000, sine.Points.Count());
            Assert.Equal(12, sine.Points.ElementAt(250).Value, 6);
            Assert.Equal(8, sine.Points.ElementAt(750).Value, 6);
            Assert.Equal(12, sine.GetValue(250).Value, 6);

            var square = new SquareWaveformFunction(EWaveformMode.Voltage, 5, 5, 1, 1000, 1, 0.25, 0);
            Assert.Equal(6, square.Points.ElementAt(100).Value, 6);
            Assert.Equal(4, square.Points.ElementAt(500).Value, 6);

            var triangle = new TriangleWaveformFunction(EWaveformMode.Current, 5, 5, 1, 1000, 1, 0);
            Assert.Equal(6, triangle.Points.ElementAt(250).Value, 6);
            Assert.Equal(5, triangle.Points.ElementAt(500).Value, 6);

            var sawtooth = new SawtoothWaveformFunction(EWaveformMode.Voltage, 5, 5, 1, 1000, 1, 0);
            Assert.Equal(5, sawtooth.Points.ElementAt(500).Value, 6);
            Assert.True(sawtooth.Points.ElementAt(100).Value < sawtooth.Points.ElementAt(400).Value);

            // The preview never goes below zero and a cap cuts it at the device's limit.
            var capped = new SineWaveformFunction(EWaveformMode.Voltage, 1, 1, 5, 1000, 1, 0, 3);
            Assert.Equal(3, capped.Points.Max(p => p.Value));
            Assert.Equal(0, capped.Points.Min(p => p.Value));
            Assert.Empty(new SineWaveformFunction(EWaveformMode.Voltage, 1, 1, 5, 2, 1).Points);

            ChartWaveformCreator.Rated = 10;
            var linear = new LinearWaveformFunction(EWaveformMode.Voltage, 0, 20, 4000);
            Assert.Equal(2001, linear.Points.Count());
            Assert.Equal(20, linear.Points.Last().Value, 6);
            Assert.Equal(4000, linear.Points.Last().Time);
        }

        [Fact]
        public void WaveformTableRejectsAPointOutsideTheLimits()
        {
            var table = new WaveformTableService();
            table.Initialize(4);

            var good = table.HandlePoint("1.234", "10", "1", 20, 0, 100, 1);
            Assert.Equal(1.23, good.Y);
            Assert.Equal(10, good.X);
            table.HandlePoint("5", "20", "2", 20, 0, 100, 1);
            Assert.True(table.IsSequenceValid(20, 0, 100, 1));
            Assert.Equal(new[] { 10.0, 30 }, table.GetWave().Select(p => p.X));

            var high = table.HandlePoint("25", "10", "3", 20, 0, 100, 1);
            Assert.True(double.IsNaN(high.Y));
            Assert.Equal(10, high.X);
            Assert.False(table.IsSequenceValid(20, 0, 100, 1));

            table.HandlePoint("", "", "3", 20, 0, 100, 1);
            Assert.True(table.IsSequenceValid(20, 0, 100, 1));
            Assert.False(table.IsSequenceValid(4, 0, 100, 1));
        }

        [Fact]
        public void FaultRegisterDecodesAValueIntoItsBitsNames()
        {
            var register = new GenesysPlusGENFaultRegister();

            var raised = register.UpdateRegister("4002").ToList();

            Assert.Equal(new[] { "AC", "POFF" }, register.Cells.Where(c => c != null && c.State).Select(c => c.Name));
            Assert.Equal(new[] { ErrorQueueResolver.ACError(), ErrorQueueResolver.POFFError() }, raised);
            // Only bits that newly turn on are reported again.
            Assert.Equal(new[] { ErrorQueueResolver.OVPError() }, register.UpdateRegister("4012"));
            Assert.Empty(register.UpdateRegister("0"));
            Assert.DoesNotContain(register.Cells, c => c != null && c.State);
        }

        [Fact]
        public void SASHelperCurvePassesThroughItsFourPoints()
        {
            double voc = 60, isc = 10, vmp = 48, imp = 9;

            Assert.Equal(voc, SASHelper.GetV(0, vmp, voc, isc, imp), 6);
            Assert.Equal(vmp, SASHelper.GetV(imp, vmp, voc, isc, imp), 6);
            Assert.Equal(0, SASHelper.GetV(isc, vmp, voc, isc, imp), 6);
            Assert.Equal(imp, SASHelper.GetI(vmp, vmp, voc, isc, imp), 4);
            Assert.True(SASHelper.GetV(5, vmp, voc, isc, imp) > vmp);
        }

        [Fact]
        public void FeatureSupportedResolverGatesOnTheMainFirmware()
        {
            var older = Identity.GenesysPlusDC(firmware: "2.105");
            var newer = Identity.GenesysPlusDC(firmware: "2.110");

            Assert.True(FeatureSupportedResolver.IsWatchdogSupported(older));
            Assert.False(FeatureSupportedResolver.IsPSINKSupported(older));
            Assert.False(FeatureSupportedResolver.IsBoolSupported(older));
            Assert.True(FeatureSupportedResolver.IsPSINKSupported(newer));
            Assert.True(FeatureSupportedResolver.IsBoolSupported(newer));
            Assert.False(FeatureSupportedResolver.IsWatchdogSupported(Identity.GenesysPlusDC(firmware: "1")));

            Assert.True(FeatureSupportedResolver.IsModbusResetSupportedDaisyChain("x:1.0,2.013"));
            Assert.False(FeatureSupportedResolver.IsModbusResetSupportedDaisyChain("x:1.0,2.012"));
            Assert.False(FeatureSupportedResolver.IsModbusResetSupportedDaisyChain(null));
        }
    }
}
