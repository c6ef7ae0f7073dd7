using System;
using System.Collections.Generic;
using System.Linq;
using Localization;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.AC;

namespace App.Curves
{
    /// <summary>
    /// The channels of the model, the error monitor and flag store the processor drives, and the
    /// limits its readers answer.
    /// </summary>
    internal partial class CommandHandler2
    {
        /// <summary>
        /// Creates one channel per ChannelCount, numbered from 0, each with a sine sample window,
        /// and lets the model answer.
        /// </summary>
        private void LoadConfig(string configuration)
        {
            List<ChillerSimulator> channels = new List<ChillerSimulator>();
            for (uint index = 0; index < ChannelCount; index++)
            {
                ChillerSimulator channel = new ChillerSimulator(index);
                channel.ModelName = configuration;
                channel.Region = new RegionManager();
                channel.IsPowered = true;
                channel.LoadSamples(SineWindow());
                channels.Add(channel);
            }
            Channels = channels;
            ShouldRespond = true;
        }

        private static IEnumerable<double> SineWindow()
        {
            const int count = 4096;
            return Enumerable.Range(0, count).Select(index => Math.Sin(2d * Math.PI * index / count));
        }

        /// <summary>
        /// The model has no addressing, so it always takes commands.
        /// </summary>
        public override bool IsActive() => true;

        /// <summary>
        /// Runs after each accepted set command: every channel takes a step.
        /// </summary>
        public override void Run()
        {
            foreach (ChillerSimulator channel in Channels)
            {
                channel.Tick();
            }
        }

        private void SetStatusBit(bool on, int bit)
        {
            foreach (ChillerSimulator channel in Channels)
            {
                channel.SetStatusBit(on, bit);
            }
        }

        /// <summary>Sets bit 2 of each channel's status byte.</summary>
        public override void SetQueryError() => SetStatusBit(true, 2);

        /// <summary>Sets bit 5 of each channel's status byte.</summary>
        public override void SetCommandError() => SetStatusBit(true, 5);

        /// <summary>Sets or clears bit 0 of each channel's status byte.</summary>
        public override void SetEnabled(bool enabled) => SetStatusBit(enabled, 0);

        /// <summary>Bit 2 of each channel's status byte is set while errors are queued.</summary>
        public override void SetErrorQueueLength(int length) => SetStatusBit(length > 0, 2);

        /// <summary>Bit 4 of each channel's status byte is set while answers are queued.</summary>
        public override void SetMessageAvailable(bool available) => SetStatusBit(available, 4);

        /// <summary>
        /// The number of channels.
        /// </summary>
        public uint GetChannelCount() => (uint)Channels.Count();

        /// <summary>
        /// A channel code is accepted when a channel has that number.
        /// </summary>
        public bool HasChannel(uint channel) => Channels.Any(candidate => candidate.ChannelNumber == channel);

        /// <summary>
        /// The error for a channel code that no channel has.
        /// </summary>
        public string UnknownChannelError() => string.Format(DataOutOfRangeFormat, LocalAddress);

        private double MaxAveragingWindow() => SampleLimit;

        private double MaxPercent() => PercentLimit;

        private double MinPercent() => PercentMin;

        /// <summary>
        /// Takes no argument: turns the channel's output off and clears its stages.
        /// </summary>
        private ProcessResult ExecuteReset(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
            {
                device.Running = false;
                device.TurnOffStages();
                return CreateResult(null, null);
            }
            return CreateResult(null, StringTable.StringSlot52());
        }
    }
}
