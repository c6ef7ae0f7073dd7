/*
 * Sends a sequencer program to a Genesys Plus supply over SCPI as a chain of set commands, each
 * started from the answer handler of the one before. Parameter values (list or wave, voltage or
 * current) lead to SendTimeValues from the base, and time values lead to WriteTTLTCommand. A
 * rejected command shows the device's message, but the chain still goes on; a null answer or one
 * that is not a set reply stops it. A timer callback polls the operation condition status and
 * hands the reply to UpdateSequencerState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer.GenesysPlus
{
    internal class GenesysPlusSCPISequencerViewModel : BaseGenesysPlusSequencerViewModel
    {
        #region CTOR
        /// <summary>
        /// Hooks TimerFunction into the base timer callback and keeps the chart view model for the
        /// sequencer display.
        /// </summary>
        public GenesysPlusSCPISequencerViewModel(SequencerChartViewModel sequencerChartViewModel, IWaveformTableService waveformTableService) : base(waveformTableService)
        {
            OnTimerElapsed = TimerFunction;
            SequencerChart = sequencerChartViewModel;
        }
        #endregion
        /// <summary>
        /// When the value write is rejected, StoreEnable is set to true and the device's message is
        /// shown, but the time values are still sent.
        /// </summary>
        protected override void IsValuesAccepted(IReceivedMessage Answer)
        {
            if (Answer is not null)
            {
                if (Answer is ReceivedSetMessage receivedSet)
                {
                    if (!receivedSet.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        NotifyErrorMessage(receivedSet.GetReceivedValidationOriginalMessage());
                    }
                    SendTimeValues();
                }
            }
        }
        protected override void IsTimeAccepted(IReceivedMessage Answer)
        {
            if (Answer is not null)
            {
                if (Answer is ReceivedSetMessage receivedSet)
                {
                    if (!receivedSet.IsCommandAccepted())
                    {
                        NotifyErrorMessage(receivedSet.GetReceivedValidationOriginalMessage());
                    }
                    WriteTTLTCommand();
                }
            }
        }
        #region Methods
        /// <summary>
        /// Voltage mode is checked before current mode, and list before wave within a mode. Null or
        /// empty values, or no matching mode pair, go straight to SendTimeValues so the chain
        /// continues; e.g. current mode with neither list nor wave set writes no values.
        /// </summary>
        protected override void WriteParameterValues(IEnumerable<string> ParameterValues)
        {
            if (ParameterValues is not null && ParameterValues.Count() > 0)
            {
                MessageOptions interactiveMsgOptin = GetInteractiveMsgOptin(IsValuesAccepted);
                if (VoltageMode)
                {
                    if (ListMode)
                    {
                        Programming.SetLISTVOLTage(ParameterValues, interactiveMsgOptin);
                        return;
                    }
                    if (WaveMode)
                    {
                        Programming.SetWAVEVOLTage(ParameterValues, interactiveMsgOptin);
                        return;
                    }
                }
                else if (CurrentMode)
                {
                    if (ListMode)
                    {
                        Programming.SetLISTCURRent(ParameterValues, interactiveMsgOptin);
                        return;
                    }
                    if (WaveMode)
                    {
                        Programming.SetWAVECURRent(ParameterValues, interactiveMsgOptin);
                        return;
                    }
                }
            }
            SendTimeValues();
        }
        /// <summary>
        /// Here wave is checked before list. Null or empty times, or neither mode, go straight to
        /// the TTLT command.
        /// </summary>
        protected override void WriteTimeValues(IEnumerable<string> TimeValues)
        {
            if (TimeValues is not null && TimeValues.Count() > 0)
            {
                MessageOptions interactiveMsgOptin = GetInteractiveMsgOptin(IsTimeAccepted);
                if (WaveMode)
                {
                    Programming.SetWAVETIME(TimeValues, interactiveMsgOptin);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTDWELL(TimeValues, interactiveMsgOptin);
                    return;
                }
            }
            WriteTTLTCommand();
        }
        /// <summary>
        /// The flag is cleared before the query is sent, so later ticks send nothing until
        /// something sets it again.
        /// </summary>
        private void TimerFunction(object state)
        {
            if (ShouldCheckSequencerState)
            {
                ShouldCheckSequencerState = false;
                Programming.QuerySTATusOPERationCONDition(GetNonInteractiveMsgOptin(UpdateSequencerState));
            }
        }
        #endregion
    }
}
