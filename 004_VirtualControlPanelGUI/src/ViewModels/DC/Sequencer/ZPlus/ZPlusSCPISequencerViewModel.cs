/*
 * Drives a sequencer panel that programs a device over SCPI-style commands in list, wave or fix
 * mode, passing a cell count of 12 to the base. Storing is a chain: StartFirstSequenceCommand
 * turns continuous initiation off and aborts, and the reply to the first command continues to
 * WriteSequenceMode. From there the writers for parameter values, time values, step, counter and
 * store each send a command whose acknowledgement callback moves on, or fall straight through to
 * the next stage when there is nothing to send. Loading tries a list load on a cell, falls back to
 * a wave load, and on success re-queries the device. The replies set the shared flags
 * VoltageMode/CurrentMode and ListMode/WaveMode/FixMode, and those flags pick the command family
 * every writer uses.
 */
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Models.Sequencer;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;
using ReceivedMessageCallback = VirtualControlPanel.DeviceAccess.ReceivedMessageCallback;
using Visibility = System.Windows.Visibility;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer.ZPlus
{
    class ZPlusSCPISequencerViewModel : BaseSequencerViewModel
    {
        /// <summary>
        /// Passed to the base constructor as its cell count.
        /// </summary>
        private const int NumberOfCells = 12;
        /// <summary>
        /// Lowercase on purpose: device answers are lowercased before they are compared with it,
        /// while SetSequenceMode compares its input exactly.
        /// </summary>
        private const string FixTxtParameter = "fix";
        /// <summary>
        /// Upper and lower trigger-delay limits, copied into MaxTriggerDelay and MinTriggerDelay in
        /// InitializeViewModel.
        /// </summary>
        private const double MaxTriggerDelayZPlus = 65;
        private const double MinTriggerDelayZPlus = 0;
        public ZPlusSCPISequencerViewModel(SequencerChartViewModel sequencerChartViewModel, IWaveformTableService waveformTableService) : base(waveformTableService, NumberOfCells)
        {
            SequencerChart = sequencerChartViewModel;
        }

        /// <summary>
        /// Validation delegate registered in InitializeViewModel; it returns a warning text or null
        /// for no error, and checks only the FixParameter column.
        /// </summary>
        string Validation(string columnName)
        {         
            // Every other column name falls through to the final return and is treated as valid.
            if (columnName == nameof(FixParameter))
            {
                // An empty fix value is not flagged here, although SetFixParameterProperty returns
                // false for it.
                if (string.IsNullOrEmpty(FixParameter))
                    return null;
                if (double.TryParse(FixParameter, out double CheckedValue))
                {
                    // Negative numbers are rejected before any range check, even if
                    // GetMinParameter returned a negative bound. When neither VoltageMode nor
                    // CurrentMode is set, a non-negative number is accepted without a range check.
                    if (CheckedValue >= 0)
                    {
                        if (VoltageMode)
                        {
                            double MaximumValue = GetMaxParameter();
                            double MinimumValue = GetMinParameter();

                            // Both bounds are inclusive. For example, with a minimum of 0 and a
                            // maximum of 60, "60" passes and "61" returns the voltage range
                            // warning ending in "0 ~ 60".
                            if (CheckedValue > MaximumValue || CheckedValue < MinimumValue)
                            {
                                return UserWarnings.VoltageRange + MinimumValue.ToString() + " ~ " + MaximumValue.ToString();
                            }
                            return null;
                        }
                        if (CurrentMode)
                        {
                            double MaximumValue = GetMaxParameter();
                            double MinimumValue = GetMinParameter();

                            if (CheckedValue > MaximumValue || CheckedValue < MinimumValue)
                            {
                                return UserWarnings.CurrentRange + MinimumValue.ToString() + " ~ " + MaximumValue.ToString();
                            }
                            return null;
                        }
                    }
                    else
                        return UserWarnings.PositiveNumbersOnlyMessage;
                }
                else
                {
                    // Text that is not a number is accepted only if, once lowercased, it equals
                    // the max or min keyword.
                    if (FixParameter.ToLower() == MaxParameterPrefix || FixParameter.ToLower() == MinParameterPrefix)
                        return null;

                    return UserWarnings.PositiveNumbersOnlyMessage;
                }
            }
            return null;
        }

        /// <summary>
        /// Remembers the continuous state first because it is switched off before the abort and
        /// must be switched back on afterwards. Under the SCPI trigger model, an abort with
        /// continuous initiation still on re-arms the trigger system at once.
        /// </summary>
        protected override void AbortExecute(object a)
        {
            bool HoldOnContinuousMode = ContinuousOnMode;
            Programming.SetINITIateCONTinuous(Off);
            Programming.SetABORT();
            if (HoldOnContinuousMode)
                Programming.SetINITIateCONTinuous(On);
        }
        protected override void IsInitAccepted(IReceivedMessage Answer)
        {
            //Not in use
        }

        /// <summary>
        /// Clears the chart and stops any running sequence, then asks the device to load the cell
        /// as a list. CellToStore keeps the cell so that IsListLOADAccepted and IsWaveLOADAccepted
        /// can refer to it.
        /// </summary>
        protected override void LoadFromDevice(string CellNumber)
        {
            CleanPoints();
            CellToStore = CellNumber;
            AbortExecute(null);
            Programming.SetLISTLOAD(CellToStore, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsListLOADAccepted)));
        }

        /// <summary>
        /// Handles the reply to the list load. If the cell is empty, the user is told. If the load
        /// is rejected for any other reason, the same cell is retried as a wave. If it is accepted,
        /// the device state is read back.
        /// </summary>
        protected void IsListLOADAccepted(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedSetMessage message)
            {
                if (!message.IsCommandAccepted())
                {
                    //if data is empty means that we trying to load a cell that was never setted.
                    if (message.GetReceivedValidationMessage().Contains(DataEmptyErrorCode))
                    {
                        // The message is shown only when the cell text parses as an integer; the
                        // parsed number itself is not used.
                        if (int.TryParse(CellToStore, out int DataEmptyErrorCodeMemoryCell))
                            NotifyErrorMessage(string.Format(UserDialogMessages.FaildToReadCellMessage, CellToStore));
                    }
                    else
                        Programming.SetWAVELOAD(CellToStore, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsWaveLOADAccepted)));
                }
                else
                {
                    UpdateSequencerMemorySetting();
                }
            }
            // Runs for every reply, including one that is not a set message. On the wave-retry
            // path this happens before the wave load has answered.
            ReadEnable = true;
        }

        /// <summary>
        /// Handles the reply to the wave-load fallback. An empty cell is reported the same way as
        /// for the list load, and success reads the device state back.
        /// </summary>
        protected void IsWaveLOADAccepted(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is ReceivedSetMessage message)
            {
                if (!message.IsCommandAccepted())
                {
                    ReadEnable = true;
                    if (message.GetReceivedValidationMessage().Contains(DataEmptyErrorCode))
                    {
                        if (int.TryParse(CellToStore, out int DataEmptyErrorCodeMemoryCell))
                            NotifyErrorMessage(string.Format(UserDialogMessages.FaildToReadCellMessage, CellToStore));
                    }
                }
                else
                {
                    UpdateSequencerMemorySetting();
                }
            }
            ReadEnable = true;
        }

        /// <summary>
        /// Resets the panel to defaults, then sends six independent queries. Their callbacks fill
        /// in mode, trigger source, continuous state, trigger delay and TTL trigger mode. The
        /// voltage and current mode replies may send further queries for the points.
        /// </summary>
        protected override void UpdateSequencerMemorySetting()
        {
            InitialWaveformSetting();

            Programming.QueryVOLTageMODE(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateVoltageMode)));
            Programming.QueryCURRentMODE(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateCurrentMode)));
            Programming.QueryTRIGgerSOURce(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTriggerSource)));
            Programming.QueryINITIateCONTinuous(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateContinous)));
            Programming.QueryTRIGgerDELay(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTriggerDelay)));
            Programming.QueryOUTPutTTLTrgMODE(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTTLT)));
        }

        /// <summary>
        /// Uses the auto or once step parameter with the wave or list step command. If no step mode
        /// applies, as in fix mode, it skips straight to the counter stage.
        /// </summary>
        protected override void WriteStepCommand()
        {
            // One receiver is built up front and shared by whichever step command is sent.
            var Receiver = GetInteractiveMsgOptin(new ReceivedMessageCallback(IsSetStepAccepted));
            if (AutoMode)
            {
                if (WaveMode)
                {
                    Programming.SetWAVESTEP(AutoParameter, Receiver);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTSTEP(AutoParameter, Receiver);
                    return;
                }
            }
            else if (OnceMode)
            {
                if (WaveMode)
                {
                    Programming.SetWAVESTEP(OnceParameter, Receiver);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTSTEP(OnceParameter, Receiver);
                    return;
                }
            }
            WriteCounterCommand();
        }
        protected override void WriteCounterCommand()
        {
            // An empty counter skips the counter command and goes straight to storing.
            if (!string.IsNullOrEmpty(Counter))
            {
                if (WaveMode)
                {
                    Programming.SetWAVECOUNter(Counter, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsSetCounterAccepted)));
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTCOUNter(Counter, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsSetCounterAccepted)));
                    return;
                }
            }
            WriteStoreCommand();
        }
        /// <summary>
        /// Stores into CellToStore only when it parses as an integer and a wave or list mode is
        /// set. Otherwise it initiates the sequence directly, with no callback, and re-enables the
        /// Store button, which ends the chain here.
        /// </summary>
        protected override void WriteStoreCommand()
        {
            if (int.TryParse(CellToStore, out int From))
            {
                if (WaveMode)
                {
                    Programming.SetWAVESTORe(CellToStore, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsSetStoreAccpted)));
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTSTORe(CellToStore, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsSetStoreAccpted)));
                    return;
                }
            }
            Programming.SetINITIate(GetInteractiveMsgOptin(null));
            StoreEnable = true;
        }

        /// <summary>
        /// Reads the voltage-mode answer, which may be a keyword or a number: "2" means wave, "1"
        /// means list and "0" means none. Fix has only a keyword form. Each recognised mode sets
        /// its flags and queries the data that mode needs.
        /// </summary>
        protected override void UpdateVoltageMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                string ReceivedMessage = message.GetAnswer();
                if (!string.IsNullOrEmpty(ReceivedMessage))
                {
                    // The answer is lowercased here, so the mode keywords must be lowercase for a
                    // match.
                    if ((ReceivedMessage.ToLower() == WaveTxtParameter) || (ReceivedMessage == "2"))
                    {
                        WaveMode = true;
                        VoltageMode = true;
                        // In wave mode the times come from the wave-time query, whereas list mode
                        // below uses the dwell query for the same UpdateTimesPoints callback.
                        Programming.QueryWAVEVOLTage(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateValuePoints)));
                        Programming.QueryWAVETIME(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTimesPoints)));
                        Programming.QueryWAVESTEP(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateStep)));
                        Programming.QueryWAVECOUNter(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateCounter)));
                    }
                    else if ((ReceivedMessage.ToLower() == ListTxtParameter) || (ReceivedMessage == "1"))
                    {
                        ListMode = true;
                        VoltageMode = true;
                        Programming.QueryLISTVOLTage(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateValuePoints)));
                        Programming.QueryLISTDWELL(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTimesPoints)));
                        Programming.QueryLISTSTEP(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateStep)));
                        Programming.QueryLISTCOUNter(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateCounter)));
                    }
                    else if (ReceivedMessage.ToLower() == FixTxtParameter)
                    {
                        FixMode = true;
                        VoltageMode = true;
                        // Fix mode has no point list; only the triggered level is read back into
                        // FixParameter.
                        Programming.QueryVOLTageTRIGgered(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateFixParameter)));
                    }
                    else if ((ReceivedMessage.ToLower() == NoneTxtParameter) || (ReceivedMessage == "0"))
                    {
                        // A "none" answer clears only VoltageMode, leaving the sequence-mode flags
                        // as they were.
                        VoltageMode = false;
                    }
                    else
                    {
                        // An unrecognised answer clears every mode flag.
                        ListMode = false;
                        WaveMode = false;
                        FixMode = false;
                        VoltageMode = false;
                    }
                }
            }
        }

        /// <summary>
        /// Current-side counterpart of UpdateVoltageMode, with the same keyword and number mapping,
        /// but it uses the current commands for values and the triggered current for fix mode.
        /// </summary>
        protected override void UpdateCurrentMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                string ReceivedMessage = message.GetAnswer();
                if (!string.IsNullOrEmpty(ReceivedMessage))
                {
                    if ((ReceivedMessage.ToLower() == WaveTxtParameter) || (ReceivedMessage == "2"))
                    {
                        WaveMode = true;
                        CurrentMode = true;
                        Programming.QueryWAVECURRent(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateValuePoints)));
                        Programming.QueryWAVETIME(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTimesPoints)));
                        Programming.QueryWAVESTEP(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateStep)));
                        Programming.QueryWAVECOUNter(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateCounter)));
                    }
                    else if ((ReceivedMessage.ToLower() == ListTxtParameter) || (ReceivedMessage == "1"))
                    {
                        ListMode = true;
                        CurrentMode = true;
                        Programming.QueryLISTCURRent(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateValuePoints)));
                        Programming.QueryLISTDWELL(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateTimesPoints)));
                        Programming.QueryLISTSTEP(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateStep)));
                        Programming.QueryLISTCOUNter(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateCounter)));
                    }
                    else if (ReceivedMessage.ToLower() == FixTxtParameter)
                    {
                        FixMode = true;
                        CurrentMode = true;
                        Programming.QueryCURRentTRIGgered(GetInteractiveMsgOptin(new ReceivedMessageCallback(UpdateFixParameter)));
                    }
                    else if ((ReceivedMessage.ToLower() == NoneTxtParameter) || (ReceivedMessage == "0"))
                    {
                        CurrentMode = false;
                    }
                    else
                    {
                        // An unrecognised answer clears List, Wave and Current but leaves FixMode
                        // as it was.
                        ListMode = false;
                        WaveMode = false;
                        CurrentMode = false;
                    }
                }
            }
        }

        /// <summary>
        /// Empty or non-query answers leave FixParameter unchanged.
        /// </summary>
        void UpdateFixParameter(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                string ReceivedMessage = message.GetAnswer();
                if (!string.IsNullOrEmpty(ReceivedMessage))
                {
                    FixParameter = ReceivedMessage;
                }
            }
        }

        /// <summary>
        /// Fix mode sends the single triggered level from FixParameter and ignores ParameterValues.
        /// List and wave modes need a non-empty list. Any case that sends nothing goes straight on
        /// to the time values.
        /// </summary>
        protected override void WriteParameterValues(IEnumerable<string> ParameterValues)
        {
            var Receiver = GetInteractiveMsgOptin(new ReceivedMessageCallback(IsValuesAccepted));
            if (FixMode)
            {
                if (VoltageMode)
                {
                    Programming.SetVOLTageTRIGgered(FixParameter, Receiver);
                    return;
                }
                if (CurrentMode)
                {
                    Programming.SetCURRentTRIGgered(FixParameter, Receiver);
                    return;
                }
            }
            else if ((ParameterValues != null) && (ParameterValues.Count() > 0))
            {
                if (VoltageMode)
                {
                    if (ListMode)
                    {
                        Programming.SetLISTVOLTage(ParameterValues, Receiver);
                        return;
                    }
                    if (WaveMode)
                    {
                        Programming.SetWAVEVOLTage(ParameterValues, Receiver);
                        return;
                    }
                }
                else if (CurrentMode)
                {
                    if (ListMode)
                    {
                        Programming.SetLISTCURRent(ParameterValues, Receiver);
                        return;
                    }
                    if (WaveMode)
                    {
                        Programming.SetWAVECURRent(ParameterValues, Receiver);
                        return;
                    }
                }
            }
            SendTimeValues();
        }

        /// <summary>
        /// Compares exactly, with no lowercasing, so only the exact keyword text is accepted. It
        /// sets one flag to true and does not clear the others itself.
        /// </summary>
        protected override bool SetSequenceMode(string Value)
        {
            if (Value == ListTxtParameter)
            {
                ListMode = true;
                return true;
            }
            else if (Value == WaveTxtParameter)
            {
                WaveMode = true;
                return true;
            }
            else if (Value == FixTxtParameter)
            {
                FixMode = true;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// If more than one flag is set, list takes priority over wave, and wave over fix. It
        /// returns null when none is set.
        /// </summary>
        protected override string GetSequenceMode()
        {
            if (ListMode)
                return ListTxtParameter;
            else if (WaveMode)
                return WaveTxtParameter;
            else if (FixMode)
                return FixTxtParameter;
            else
                return null;
        }

        protected override string GetFixParameterPropertry()
        {
            return FixParameter;
        }

        /// <summary>
        /// As in Validation, the bounds here are inclusive: a value equal to the maximum or the
        /// minimum returns true. An empty value is stored but returns false.
        /// </summary>
        protected override bool SetFixParameterProperty(string Value)
        {
            // The value is stored before it is checked, so a rejected value still replaces the old
            // one.
            FixParameter = Value;
            if (string.IsNullOrEmpty(FixParameter))
                return false;


            // Unlike Validation, a negative number is accepted here if it lies within the bounds.
            if (double.TryParse(FixParameter, out double CheckedValue))
            {
                double MaximumValue = GetMaxParameter();
                double MinimumValue = GetMinParameter();
                if (CheckedValue <= MaximumValue && CheckedValue >= MinimumValue)
                {
                    return true;
                }
            }
            else
            {
                // Text that is not a number passes only as the max or min keyword, compared after
                // lowercasing.
                if (FixParameter.ToLower() == MaxParameterPrefix || FixParameter.ToLower() == MinParameterPrefix)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Wave mode sends its times with the wave-time command and list mode with the dwell
        /// command. An empty or null list, or neither flag set, goes directly to the TTL trigger
        /// stage.
        /// </summary>
        protected override void WriteTimeValues(IEnumerable<string> TimeValues)
        {
            if ((TimeValues != null) && (TimeValues.Count() > 0))
            {
                var Receiver = GetInteractiveMsgOptin(new ReceivedMessageCallback(IsTimeAccepted));
                if (WaveMode)
                {
                    Programming.SetWAVETIME(TimeValues, Receiver);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetLISTDWELL(TimeValues, Receiver);
                    return;
                }
            }
            WriteTTLTCommand();
        }
        /// <summary>
        /// Fix mode builds its chart points the same way as list mode. When no mode flag is set,
        /// the result is null.
        /// </summary>
        protected override IEnumerable<ChartPoint> CreateSequencePoints(IEnumerable<Point> NewPoints)
        {
            IEnumerable<ChartPoint> Result = null;
            if (ListMode)
            {
                Result = CreateList(NewPoints);
            }
            else if (FixMode)
            {
                Result = CreateList(NewPoints);
            }
            else if (WaveMode)
            {
                Result = CreateWave(NewPoints);
            }
            return Result;
        }
        /// <summary>
        /// A rejection re-enables Store and shows the device's own text, but the chain still moves
        /// on to the time values. A null or non-set answer stops the chain.
        /// </summary>
        protected override void IsValuesAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (!message.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        NotifyErrorMessage(message.GetReceivedValidationOriginalMessage());
                    }
                    SendTimeValues();
                }
            }
        }

        /// <summary>
        /// Same pattern as IsValuesAccepted: on rejection it re-enables Store and reports the
        /// error, then continues to the TTL trigger stage. A null or non-set answer ends the chain.
        /// </summary>
        protected override void IsTimeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (!message.IsCommandAccepted())
                    {
                        StoreEnable = true;
                        NotifyErrorMessage(message.GetReceivedValidationOriginalMessage());
                    }
                    WriteTTLTCommand();
                }
            }
        }
        /// <summary>
        /// Reply to the continuous-off command sent by StartFirstSequenceCommand. On rejection both
        /// continuous flags are cleared and the user is told, yet the sequence mode is still
        /// written.
        /// </summary>
        void IsContinuousOffAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage message)
                {
                    if (!message.IsCommandAccepted())
                    {
                        ContinuousOffMode = false;
                        ContinuousOnMode = false;
                        StoreEnable = true;
                        NotifyErrorMessage(UserDialogMessages.StoreCommandFaild + UserDialogMessages.ContinuosCommandNotAccepted);
                    }      
                    WriteSequenceMode();
                }
            }
        }

        
        /// <summary>
        /// Writes the device's voltage or current mode keyword for the chosen sequence mode, and
        /// its acknowledgement callback continues the chain. If no output or sequence mode is set,
        /// it goes straight to the parameter values.
        /// </summary>
        void WriteSequenceMode()
        {
            if (VoltageMode)
            {
                var Receiver = GetInteractiveMsgOptin(new ReceivedMessageCallback(IsVoltageModeAccepted));
                if (WaveMode)
                {
                    Programming.SetVOLTageMODE(WaveTxtParameter, Receiver);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetVOLTageMODE(ListTxtParameter, Receiver);
                    return;
                }
                if (FixMode)
                {
                    Programming.SetVOLTageMODE(FixTxtParameter, Receiver);
                    return;
                }
            }
            else if (CurrentMode)
            {
                var Receiver = GetInteractiveMsgOptin(new ReceivedMessageCallback(IsCurrentModeAccepted));
                if (WaveMode)
                {
                    Programming.SetCURRentMODE(WaveTxtParameter, Receiver);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetCURRentMODE(ListTxtParameter, Receiver);
                    return;
                }
                if (FixMode)
                {
                    Programming.SetCURRentMODE(FixTxtParameter, Receiver);
                    return;
                }
            }
            SendParameterValues();
        }
        /// <summary>
        /// The continuous-off reply carries the chain onward; the abort that follows has no
        /// callback of its own.
        /// </summary>
        protected override void StartFirstSequenceCommand()
        {
            Programming.SetINITIateCONTinuous(Off, GetInteractiveMsgOptin(new ReceivedMessageCallback(IsContinuousOffAccepted)));
            Programming.SetABORT(GetInteractiveMsgOptin(null));
        }

        protected override bool IsFixMode()
        {
            return FixMode;
        }

        /// <summary>
        /// Extends the base reset so that fix mode is off, step and counter controls are enabled,
        /// no step mode is chosen, the counter is empty and the full sequence-mode controls are
        /// visible.
        /// </summary>
        protected override void InitialWaveformSetting()
        {
            base.InitialWaveformSetting();
            FixMode = false;
            StepModeEnabled = true;
            CounterEnabled = true;
            OnceMode = false;
            AutoMode = false;
            // An empty counter makes WriteCounterCommand skip the counter command when storing.
            Counter = string.Empty;
            FullSequenceModeVisibility = Visibility.Visible;
            LightSequenceModeVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// On a connection change, fix mode is dropped and the panel goes back to showing the full
        /// sequence-mode controls.
        /// </summary>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            FixMode = false;
            FullSequenceModeVisibility = Visibility.Visible;
            LightSequenceModeVisibility = Visibility.Collapsed;
        }

        public override async System.Threading.Tasks.Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // Registered only after the base initialisation has completed.
            AddValidationDelegate(Validation);
            MaxTriggerDelay = MaxTriggerDelayZPlus;
            MinTriggerDelay = MinTriggerDelayZPlus;
        }
    }
}
