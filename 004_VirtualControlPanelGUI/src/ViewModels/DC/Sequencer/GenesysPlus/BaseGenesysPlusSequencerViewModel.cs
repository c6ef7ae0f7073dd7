/*
 * Reads a sequence from the device into the view, builds one from a built-in waveform picked in a
 * child window, and writes a sequence back as a chain of device commands. Reads start in
 * UpdateSequencerMemorySetting, where the voltage and current mode answers go on to request the
 * point data. A write starts at StartFirstSequenceCommand with the mode command and ends in the
 * step, counter, store and initiate commands. WriteStepCommand, WriteCounterCommand and
 * WriteStoreCommand each fall through to the next step when their setting is absent. A subclass
 * timer polls the operation status register, and ShouldCheckSequencerState keeps a single status
 * query in flight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls;
using MahApps.Metro.SimpleChildWindow;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Models.Sequencer;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.CrossPlatform.Services.WavefornTable;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.Views.DC.Waveform;
using VirtualControlPanel.GUI.ViewModels.Base;
using Point = VirtualControlPanel.CrossPlatform.Models.Sequencer.Point;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer.GenesysPlus
{
    internal abstract class BaseGenesysPlusSequencerViewModel : BaseSequencerViewModel
    {
        private Visibility sequencerRunningVisibility;
        private Visibility functionsVisibility;

        /// <summary>
        /// Fixed table size passed to the base constructor; the waveform import writes point i into
        /// cell i, so this bounds how many generated points the table can take.
        /// </summary>
        private const int NumberOfCells = 100;

        /// <summary>
        /// Poll gate of the status timer: the timer queries only while it is set, and
        /// UpdateSequencerState sets it again, so one status query is outstanding at a time. It
        /// starts set, so the first tick queries.
        /// </summary>
        protected bool ShouldCheckSequencerState = true;

        private ICommand createWaveformCommand;

        public BaseGenesysPlusSequencerViewModel(IWaveformTableService waveformTableService) : base(waveformTableService, NumberOfCells)
        {
        }

        #region Properties
        public Visibility SequencerRunningVisibility
        {
            get
            {
                return sequencerRunningVisibility;
            }
            set
            {
                sequencerRunningVisibility = value;
                OnPropertyChanged(nameof(SequencerRunningVisibility));
            }
        }
        public Visibility FunctionsVisibility
        {
            get
            {
                return functionsVisibility;
            }
            set
            {
                functionsVisibility = value;
                OnPropertyChanged(nameof(FunctionsVisibility));
            }
        }
        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        public ICommand CreateWaveformCommand
        {
            get
            {
                if (createWaveformCommand == null)
                {
                    createWaveformCommand = new RelayCommand(CreateWaveformExecute);
                }
                return createWaveformCommand;
            }
        }
        #endregion Properties

        #region Functions

        /// <summary>
        /// Bridges the ICommand callback to the async dialog flow; the command parameter is
        /// ignored, and the returned task is awaited here rather than by the caller.
        /// </summary>
        private async void CreateWaveformExecute(object _)
        {
            await AddWaveform();
        }

        /// <summary>
        /// Shows the waveform dialog, waits for it to close, builds points from the chosen
        /// function's settings and hands them to ConvertWaveformFunctionToPoints.
        /// </summary>
        private async Task AddWaveform()
        {
            CreateWaveSettingView createWaveSettingView = new CreateWaveSettingView() { IsModal = false };
            object viewObject = createWaveSettingView.DataContext;
            // Seeds the dialog with the current mode; if neither voltage nor current is chosen,
            // voltage is switched on first, so the dialog always opens with one of them set.
            if (viewObject is GUI.ViewModels.DC.Waveform.CreateWaveSettingViewModel createWaveSettingViewModelInitialize)
            {
                if (!VoltageMode && !CurrentMode)
                {
                    VoltageMode = true;
                }
                createWaveSettingViewModelInitialize.IsSequencer = true;
                createWaveSettingViewModelInitialize.VoltageMode = VoltageMode;
                createWaveSettingViewModelInitialize.CurrentMode = CurrentMode;
            }

            // The awaited task completes when the child window closes, so the reads below see the
            // final choice made in the dialog.
            await ChildWindowManager.ShowChildWindowAsync((MetroWindow)Application.Current.MainWindow, createWaveSettingView);

            viewObject = createWaveSettingView.DataContext;
            if (viewObject is GUI.ViewModels.DC.Waveform.CreateWaveSettingViewModel createWaveSettingViewModel)
            {
                // A null Function leaves the table and chart untouched. A function of a type not
                // listed below still reaches ConvertWaveformFunctionToPoints with null points, and
                // that clears the table and chart.
                if (createWaveSettingViewModel.Function != null)
                {
                    IWaveformFunction wavefornFunction = createWaveSettingViewModel.Function;

                    IEnumerable<WaveformPoint> WaveformPoints = null;
                    if (wavefornFunction is SineWaveformFunction)
                    {
                        double Amplitude = ((SineWaveformFunction)wavefornFunction).Amplitude;
                        double End = ((SineWaveformFunction)wavefornFunction).End;
                        double Start = ((SineWaveformFunction)wavefornFunction).Start;
                        double Frequency = ((SineWaveformFunction)wavefornFunction).Frequency;
                        ulong Duration = ((SineWaveformFunction)wavefornFunction).Duration;
                        double Phase = ((SineWaveformFunction)wavefornFunction).Phase;
                        WaveformPoints = BuildInWaveformCreator.CreateSinPoint(Start, End, Amplitude, Duration, Frequency, Phase);
                    }
                    else if (wavefornFunction is SawtoothWaveformFunction)
                    {
                        double Amplitude = ((SawtoothWaveformFunction)wavefornFunction).Amplitude;
                        double End = ((SawtoothWaveformFunction)wavefornFunction).End;
                        double Start = ((SawtoothWaveformFunction)wavefornFunction).Start;
                        double Frequency = ((SawtoothWaveformFunction)wavefornFunction).Frequency;
                        ulong Duration = ((SawtoothWaveformFunction)wavefornFunction).Duration;
                        double Phase = ((SawtoothWaveformFunction)wavefornFunction).Phase;
                        WaveformPoints = BuildInWaveformCreator.CreateSawtoothPoint(Start, End, Amplitude, Duration, Frequency, Phase);
                    }
                    else if (wavefornFunction is TriangleWaveformFunction)
                    {
                        double Amplitude = ((TriangleWaveformFunction)wavefornFunction).Amplitude;
                        double End = ((TriangleWaveformFunction)wavefornFunction).End;
                        double Start = ((TriangleWaveformFunction)wavefornFunction).Start;
                        double Frequency = ((TriangleWaveformFunction)wavefornFunction).Frequency;
                        ulong Duration = ((TriangleWaveformFunction)wavefornFunction).Duration;
                        double Phase = ((TriangleWaveformFunction)wavefornFunction).Phase;
                        WaveformPoints = BuildInWaveformCreator.CreateTrianglePoint(Start, End, Amplitude, Duration, Frequency, Phase);
                    }
                    else if (wavefornFunction is SquareWaveformFunction)
                    {
                        double Amplitude = ((SquareWaveformFunction)wavefornFunction).Amplitude;
                        double End = ((SquareWaveformFunction)wavefornFunction).End;
                        double Start = ((SquareWaveformFunction)wavefornFunction).Start;
                        double Frequency = ((SquareWaveformFunction)wavefornFunction).Frequency;
                        double DutyCycle = ((SquareWaveformFunction)wavefornFunction).DutyCycle;
                        ulong Duration = ((SquareWaveformFunction)wavefornFunction).Duration;
                        double Phase = ((SquareWaveformFunction)wavefornFunction).Phase;
                        // Square is the only shape that also passes a duty cycle.
                        WaveformPoints = BuildInWaveformCreator.CreateSquarePoint(Start, End, Amplitude, Duration, Frequency, DutyCycle, Phase);
                    }
                    else if (wavefornFunction is LinearWaveformFunction)
                    {
                        double End = ((LinearWaveformFunction)wavefornFunction).End;
                        double Start = ((LinearWaveformFunction)wavefornFunction).Start;
                        ulong Duration = ((LinearWaveformFunction)wavefornFunction).Duration;
                        // Linear takes only start, end and duration; it has no amplitude,
                        // frequency or phase.
                        WaveformPoints = BuildInWaveformCreator.CreateLinearPoint(Start, End, Duration);
                    }
                    ConvertWaveformFunctionToPoints(WaveformPoints);
                }
            }
        }

        /// <summary>
        /// Replaces the whole table and chart with the given points. Table cells get each point's
        /// own step time, while chart points get running totals.
        /// </summary>
        private void ConvertWaveformFunctionToPoints(IEnumerable<WaveformPoint> WaveformPoints)
        {
            // Table events are detached before the cells are rewritten, so the bulk edits below
            // are not reported through them one cell at a time.
            UnRegisterTableListEvents();

            // Clean All Table Cells
            for (int i = 0; i < WaveformListTable.Count(); i++)
            {
                // Every cell is blanked first, so cells beyond the new point count end up empty
                // instead of keeping old values.
                WaveformListTable[i].Parameter = string.Empty;
                WaveformListTable[i].Time = string.Empty;
            }

            List<ChartPoint> ChartSetPoints = new List<ChartPoint>();
            if (WaveformPoints != null)
            {
                // Times are divided by 1000, and time and value are both rounded to three
                // decimals. The Select is lazy and is evaluated again by each Count and ElementAt
                // below.
                WaveformPoints = WaveformPoints.Select(point => new WaveformPoint(Math.Round(point.Time / 1000, 3), Math.Round(point.Value, 3)));

                // Chart x-values are cumulative. Step times 2, 3 and 1 give chart points at 2, 5
                // and 6, numbered 1, 2 and 3.
                double time = 0;
                // Set New Points
                for (int i = 0; i < WaveformPoints.Count(); i++)
                {
                    WaveformPoint ser = WaveformPoints.ElementAt(i);
                    time += ser.Time;
                    ChartPoint Set = new ChartPoint(time, ser.Value, i + 1);
                    ChartSetPoints.Add(Set);
                }

                //Set New Table
                for (int i = 0; i < WaveformPoints.Count(); i++)
                {
                    // The table keeps each point's own step time, not the running total, and point
                    // i goes into cell i.
                    WaveformListTable[i].Parameter = WaveformPoints.ElementAt(i).Value.ToString();
                    WaveformListTable[i].Time = WaveformPoints.ElementAt(i).Time.ToString();
                }
            }

            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                // RefreshPoints and ClearChart run before UpdateCustomSeries is taken. The new
                // points are added and the sequence drawn while it is held, and it is released at
                // the end.
                RefreshPoints();

                //Clear Old Points
                ClearChart();

                UpdateCustomSeries.WaitOne();
                AddChartPoints(ChartSetPoints);
                // Initiate is enabled only when at least one cell has both a value and a time, so
                // a null or empty import leaves it disabled.
                InitiateEnabled = WaveformListTable.Any(_point => !string.IsNullOrEmpty(_point.Parameter) && !string.IsNullOrEmpty(_point.Time));
                if (InitiateEnabled)
                {
                    // An import made with no sequence mode chosen defaults to list mode before the
                    // sequence is drawn.
                    if (!WaveMode && !ListMode)
                    {
                        ListMode = true;
                    }

                    DrawSequence();
                }
                UpdateCustomSeries.ReleaseMutex();
            });
        }

        protected override void AbortExecute(object a)
        {
            // A null handler is passed, so nothing is chained after ABORT.
            Programming.SetABORT(GetInteractiveMsgOptin(null));
        }

        private void UpdateMaxTriggerDelay(IReceivedMessage Answer)
        {
            // Answers that are not query answers, or that don't parse as a number under the
            // current culture, leave MaxTriggerDelay unchanged.
            if (Answer is ReceivedQueryMessage ReceivedQueryMessage)
            {
                string ParameterResult = ReceivedQueryMessage.GetAnswer();
                if (double.TryParse(ParameterResult, out double maxTriggerDelay))
                {
                    MaxTriggerDelay = maxTriggerDelay;
                }
            }
        }

        private void UpdateMinTriggerDelay(IReceivedMessage Answer)
        {
            // Same parsing rule as UpdateMaxTriggerDelay; a failed parse keeps the old
            // MinTriggerDelay.
            if (Answer is ReceivedQueryMessage ReceivedQueryMessage)
            {
                string ParameterResult = ReceivedQueryMessage.GetAnswer();
                if (double.TryParse(ParameterResult, out double minTriggerDelay))
                {
                    MinTriggerDelay = minTriggerDelay;
                }
            }
        }

        protected override void LoadFromDevice(string CellNumber)
        {
            // The cell number is kept in CellToStore, and WriteStoreCommand later uses it as the
            // STORe target. ABORT is sent with no handler ahead of LOAD, whose answer goes to
            // IsLOADAccepted.
            CellToStore = CellNumber;
            Programming.SetABORT(GetInteractiveMsgOptin(null));
            Programming.SetLOAD(CellToStore, GetInteractiveMsgOptin(IsLOADAccepted));
        }

        protected override void UpdateSequencerMemorySetting()
        {
            // Resets the waveform UI first, then sends eight separate queries, each with its own
            // update handler. The voltage and current mode handlers go on to request the point
            // values and times.
            InitialWaveformSetting();

            Programming.QueryVOLTageMODE(GetInteractiveMsgOptin(UpdateVoltageMode));
            Programming.QueryCURRentMODE(GetInteractiveMsgOptin(UpdateCurrentMode));
            Programming.QuerySTEP(GetInteractiveMsgOptin(UpdateStep));
            Programming.QueryTRIGgerSOURce(GetInteractiveMsgOptin(UpdateTriggerSource));
            Programming.QueryINITIateCONTinuous(GetInteractiveMsgOptin(UpdateContinous));
            Programming.QueryCOUNter(GetInteractiveMsgOptin(UpdateCounter));
            Programming.QueryTRIGgerDELay(GetInteractiveMsgOptin(UpdateTriggerDelay));
            Programming.QueryOUTPutTTLTrgMODE(GetInteractiveMsgOptin(UpdateTTLT));
        }

        /// <summary>
        /// Auto mode is checked before once mode, and each sends STEP with its own parameter. With
        /// neither mode set, STEP is skipped and the counter is written directly.
        /// </summary>
        protected override void WriteStepCommand()
        {
            MessageOptions storageOptin = GetInteractiveMsgOptin(IsSetStepAccepted);
            if (AutoMode)
            {
                Programming.SetSTEP(AutoParameter, storageOptin);
            }
            else if (OnceMode)
            {
                Programming.SetSTEP(OnceParameter, storageOptin);
            }
            else
            {
                WriteCounterCommand();
            }
        }

        protected override void WriteCounterCommand()
        {
            // A null or empty Counter skips COUNter and goes straight to the store step.
            if (!string.IsNullOrEmpty(Counter))
            {
                Programming.SetCOUNter(Counter, GetInteractiveMsgOptin(IsSetCounterAccepted));
            }
            else
            {
                WriteStoreCommand();
            }
        }

        protected override void WriteStoreCommand()
        {
            // STORe is sent only when CellToStore parses as an integer, such as "5". A null, empty
            // or non-numeric cell skips storing, sends INITiate at once and sets StoreEnable.
            if (int.TryParse(CellToStore, out _))
            {
                Programming.SetSTORe(CellToStore, GetInteractiveMsgOptin(IsSetStoreAccpted));
            }
            else
            {
                SendInitiate();
                StoreEnable = true;
            }
        }

        private void SendInitiate()
        {
            Programming.SetINITIate(GetInteractiveMsgOptin(IsInitAccepted));
        }

        protected override void IsInitAccepted(IReceivedMessage Answer)
        {
            // A rejected INITiate hands SendInitiate to WhichAdvancedFunctionIsOn together with
            // the Sequencer function. A null answer, a non-set answer or an accepted command does
            // nothing further here.
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedSetMessage)
                {
                    if (!ReceivedSetMessage.IsCommandAccepted())
                    {
                        WhichAdvancedFunctionIsOn(SendInitiate, EAdvancedFunction.Sequencer);
                    }
                }
            }
        }

        protected override void UpdateVoltageMode(IReceivedMessage Answer)
        {
            // The answer is matched either to a keyword after lower-casing or to a numeric code: 2
            // for wave, 1 for list, 0 for none. Wave and list set their flags and request that
            // mode's voltage values and times. None clears only VoltageMode and keeps the wave and
            // list flags, while any other non-empty answer clears all three flags.
            if (Answer is ReceivedQueryMessage ReceivedQueryMessage)
            {
                string ParameterResult = ReceivedQueryMessage.GetAnswer();
                if (!string.IsNullOrEmpty(ParameterResult))
                {
                    if (ParameterResult.ToLower() == WaveTxtParameter || ParameterResult == "2")
                    {
                        WaveMode = true;
                        VoltageMode = true;
                        Programming.QueryWAVEVOLTage(GetInteractiveMsgOptin(UpdateValuePoints));
                        Programming.QueryWAVETIME(GetInteractiveMsgOptin(UpdateTimesPoints));
                    }
                    else if (ParameterResult.ToLower() == ListTxtParameter || ParameterResult == "1")
                    {
                        ListMode = true;
                        VoltageMode = true;
                        Programming.QueryLISTVOLTage(GetInteractiveMsgOptin(UpdateValuePoints));
                        Programming.QueryLISTDWELL(GetInteractiveMsgOptin(UpdateTimesPoints));
                    }
                    else if (ParameterResult.ToLower() == NoneTxtParameter || ParameterResult == "0")
                    {
                        VoltageMode = false;
                    }
                    else
                    {
                        ListMode = false;
                        WaveMode = false;
                        VoltageMode = false;
                    }
                }
            }
        }

        protected override void UpdateCurrentMode(IReceivedMessage Answer)
        {
            // Follows the same matching as UpdateVoltageMode for current and requests current
            // values instead. Times come from the same WAVETIME and LISTDWELL queries used in
            // voltage mode.
            if (Answer is ReceivedQueryMessage ReceivedQueryMessage)
            {
                string ParameterResult = ReceivedQueryMessage.GetAnswer();
                if (!string.IsNullOrEmpty(ParameterResult))
                {
                    if (ParameterResult.ToLower() == WaveTxtParameter || ParameterResult == "2")
                    {
                        WaveMode = true;
                        CurrentMode = true;
                        Programming.QueryWAVECURRent(GetInteractiveMsgOptin(UpdateValuePoints));
                        Programming.QueryWAVETIME(GetInteractiveMsgOptin(UpdateTimesPoints));
                    }
                    else if (ParameterResult.ToLower() == ListTxtParameter || ParameterResult == "1")
                    {
                        ListMode = true;
                        CurrentMode = true;
                        Programming.QueryLISTCURRent(GetInteractiveMsgOptin(UpdateValuePoints));
                        Programming.QueryLISTDWELL(GetInteractiveMsgOptin(UpdateTimesPoints));
                    }
                    else if (ParameterResult.ToLower() == NoneTxtParameter || ParameterResult == "0")
                    {
                        CurrentMode = false;
                    }
                    else
                    {
                        ListMode = false;
                        WaveMode = false;
                        CurrentMode = false;
                    }
                }
            }
        }

        protected override bool SetSequenceMode(string Value)
        {
            // The match is exact and case-sensitive; only the list and wave keywords set a flag
            // and return true.
            if (Value == ListTxtParameter)
            {
                ListMode = true;
                return true;
            }
            if (Value == WaveTxtParameter)
            {
                WaveMode = true;
                return true;
            }
            return false;
        }

        protected override string GetSequenceMode()
        {
            // List mode wins when both flags are set; null means no sequence mode is selected.
            if (ListMode)
            {
                return ListTxtParameter;
            }
            if (WaveMode)
            {
                return WaveTxtParameter;
            }
            return null;
        }

        protected override IEnumerable<ChartPoint> CreateSequencePoints(IEnumerable<Point> NewPoints)
        {
            // Returns null when neither list nor wave mode is set.
            IEnumerable<ChartPoint> ChartPoints = null;
            if (ListMode)
            {
                ChartPoints = CreateList(NewPoints);
            }
            else if (WaveMode)
            {
                ChartPoints = CreateWave(NewPoints);
            }

            return ChartPoints;
        }

        protected override void StartFirstSequenceCommand()
        {
            // Voltage is checked before current, and wave before list within each. The mode
            // command's answer goes to IsVoltageModeAccepted or IsCurrentModeAccepted. The
            // parameter values are sent directly from here only when no mode command is sent.
            if (VoltageMode)
            {
                MessageOptions optin = GetInteractiveMsgOptin(IsVoltageModeAccepted);
                if (WaveMode)
                {
                    Programming.SetVOLTageMODE(WaveTxtParameter, optin);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetVOLTageMODE(ListTxtParameter, optin);
                    return;
                }
            }
            else if (CurrentMode)
            {
                MessageOptions optin = GetInteractiveMsgOptin(IsCurrentModeAccepted);
                if (WaveMode)
                {
                    Programming.SetCURRentMODE(WaveTxtParameter, optin);
                    return;
                }
                if (ListMode)
                {
                    Programming.SetCURRentMODE(ListTxtParameter, optin);
                    return;
                }
            }

            //No sequence mode to set, go on with the parameter values
            SendParameterValues();
        }

        protected void UpdateSequencerState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ReceivedQueryMessage)
            {
                string value = ReceivedQueryMessage.GetAnswer();
                if (value != null)
                {
                    if (int.TryParse(value, out int StatusOperation))
                    {
                        // Bit value 64 of the operation status register marks a running sequencer.
                        // An answer of 72 gives 72 & 64 = 64, which is running, while 8 gives 0,
                        // which is stopped.
                        bool sequencerRun = (StatusOperation & 64) != 0;
                        if (sequencerRun)
                        {
                            SequencerRunningOn = true;
                        }
                        else
                        {
                            SequencerRunningOff = true;
                        }
                    }
                }
            }
            // The gate reopens after every answer, including null, non-query or unparsable ones,
            // so a bad reply does not stop the polling.
            ShouldCheckSequencerState = true;
        }

        #endregion Functions

        #region Overridden

        protected override void InitialWaveformSetting()
        {
            // Applies this class's layout over the base defaults: step and counter enabled, light
            // sequence mode shown in place of the full one, and the functions panel visible.
            base.InitialWaveformSetting();
            StepModeEnabled = true;
            CounterEnabled = true;
            FullSequenceModeVisibility = Visibility.Collapsed;
            LightSequenceModeVisibility = Visibility.Visible;
            FunctionsVisibility = Visibility.Visible;
        }

        protected override void FireOnConnectionChange(CrossPlatform.Events.EventAggregator.EventArgs.ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);

            // The visibility pair is set again after the base handler, so every connection change
            // ends with the light sequence mode showing.
            FullSequenceModeVisibility = Visibility.Collapsed;
            LightSequenceModeVisibility = Visibility.Visible;
        }

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();

            // The trigger delay limits are requested after the base initialisation and applied by
            // UpdateMaxTriggerDelay and UpdateMinTriggerDelay when the answers arrive.
            Programming.QueryTRIGgerDELayMAX(GetInteractiveMsgOptin(UpdateMaxTriggerDelay));
            Programming.QueryTRIGgerDELayMIN(GetInteractiveMsgOptin(UpdateMinTriggerDelay));

            SequencerRunningVisibility = Visibility.Visible;
        }
        #endregion Overridden
    }
}
