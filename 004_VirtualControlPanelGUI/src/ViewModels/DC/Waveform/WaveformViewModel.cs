/*
 * Backs a waveform sequencer tab. The user builds an ordered list of waveform segments, either
 * through a child dialog or by loading a file, and the list is drawn on a static chart. The list
 * then runs on the device through a WaveformManager. Add, edit and remove go through AddWaveform
 * and RemoveWaveform, which update Waveforms and WaveformChart on the dispatcher at the same index
 * so rows and chart lines stay aligned. Starting a run builds a new manager from the rows'
 * functions and subscribes to its started, stopped and iteration events, which drive the buttons,
 * the remaining-iteration text and background queries. SequencerMutex guards WaveformSequence,
 * IsStopping and IsSequenceStarted between the commands and the stopped handler. The mutex is
 * created only in InitialClass, so InitializeViewModel has to run before the start, stop and load
 * commands are used.
 */
using MahApps.Metro.SimpleChildWindow;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Data;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Exceptions;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.Models.WaveformModels;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.GUI.Views.DC.Waveform;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using FenleVik.CoreHelpers.Extensions;
using static VirtualControlPanel.GUI.Models.WaveformModels.WaveformSequencerService;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.GUI.ViewModels;
using VirtualControlPanel.GUI.Helpers;
using System.IO;
using System.Windows.Controls;
using FenleVik.Windows.Accessories.SaveFileDialogView;

namespace VirtualControlPanel.GUI.ViewModels.DC.Waveform
{
    internal class WaveformViewModel : BaseDCViewModel
    {
        private const string Name = "Waveform Creator";
        private const string VoltageTitle = "Voltage[V]";
        private const string CurrentTitle = "Current [A]";
        private const string FileFilters = "TXT Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv|EXCEL Files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
        /// <summary>
        /// Starting counter value, and also the lower bound shown in the counter range warning.
        /// </summary>
        private const int DefaultCounter = 1;
        /// <summary>
        /// Multiplier for the real-time chart axes. A product maximum of 30 V gives an axis top of
        /// 30 × 1.1 = 33 V.
        /// </summary>
        private const double GraphEdgeMargin = 1.1;
        /// <summary>
        /// Cap on the number of rows, checked both when adding one wave and when loading a file.
        /// </summary>
        private const int MaxWaves = 50;

        /// <summary>
        /// Parsed with the invariant culture in the constructor and passed to WaveformsLoader.
        /// Stays 0 if the product string does not parse.
        /// </summary>
        private double RatedVoltage;
        private double RatedCurrent;
        /// <summary>
        /// Set when the user refuses to leave the tab during a run, so the next activation skips
        /// the chart and mode reset.
        /// </summary>
        private bool IsLastActiveChangedRefused;
        /// <summary>
        /// Axis maxima handed to RealTimeChart.ChangedAxes each time the tab is activated.
        /// </summary>
        private double MaxChartVoltage;
        private double MaxChartCurrent;
        /// <summary>
        /// Limits used by IsValidWaveform through GetMaxParameter and GetMinParameter. InitialClass
        /// sets the maxima from the product and the minima to "0".
        /// </summary>
        private string MaxVoltage;
        private string MinVoltage;
        private string MaxCurrent;
        private string MinCurrent;
        /// <summary>
        /// Makes StopWaveformExecute call StopWaveform only once. The stopped handler clears it
        /// again.
        /// </summary>
        private bool IsStopping;
        /// <summary>
        /// A Mutex is owned by the thread that acquired it and is re-entrant for that thread.
        /// WaitOne and ReleaseMutex must therefore pair up on the same thread.
        /// </summary>
        private Mutex SequencerMutex;

        private bool isSequenceStarted;
        /// <summary>
        /// Non-null from a successful start until the stopped handler nulls it on the dispatcher.
        /// </summary>
        WaveformManager WaveformSequence;

        /// <summary>
        /// One chart line per row in Waveforms, kept at the same index as the row.
        /// </summary>
        public TotalWaveformChartViewModel WaveformChart { get; private set; }
        public WaveformRealTimeChartViewModel RealTimeChart { get; protected set; }
        /// <summary>
        /// The started and stopped handlers switch background queries only while this is false.
        /// InitialClass sets it to true.
        /// </summary>
        private bool backgroundQueries;
        private bool waveformSettingIsEnabled;
        private bool waveformStaticChartMode;
        private bool waveformRealTimeChartMode;
        private bool voltageMode;
        private bool currentMode;
        private bool autoRepeat;
        private bool startWithOutputOn;
        private bool endWithOutputOff;
        private bool startEnabled;
        private bool stopEnabled;
        private ObservableCollection<WaveformFunction> waveforms;
        /// <summary>
        /// Holds a positive integer, the infinity parameter, or an empty string. Anything else is
        /// rejected at start.
        /// </summary>
        private string counter;
        private string remainingIterations;

        /// <summary>
        /// Maximum values are parsed with the current culture but rated values with the invariant
        /// culture. For example, "30" as product max sets MaxChartVoltage to 33. A failed parse
        /// leaves the field at 0.
        /// </summary>
        public WaveformViewModel(TotalWaveformChartViewModel chartViewModel, WaveformRealTimeChartViewModel realTimeChartViewModel)
        {
            TabName = Name;
            WaveformChart = chartViewModel;
            RealTimeChart = realTimeChartViewModel;
            string maxProductVoltage = Product.GetMaxVoltage();
            string maxProductCurrent = Product.GetMaxCurrent();

            if (Double.TryParse(maxProductVoltage, out double productMaxChartVoltage))
            {
                MaxChartVoltage = productMaxChartVoltage * GraphEdgeMargin;
            }
            if (Double.TryParse(maxProductCurrent, out double productMaxChartCurrent))
            {
                MaxChartCurrent = productMaxChartCurrent * GraphEdgeMargin;
            }
            string ratedVoltage = Product.GetRatedVoltage();
            string ratedCurrent = Product.GetRatedCurrent();
            if (Double.TryParse(ratedVoltage, NumberStyles.Float, CultureInfo.InvariantCulture, out double productRatedVoltage))
            {
                RatedVoltage = productRatedVoltage;
            }
            if (Double.TryParse(ratedCurrent, NumberStyles.Float, CultureInfo.InvariantCulture, out double productRatedCurrent))
            {
                RatedCurrent = productRatedCurrent;
            }
        }

        /// <summary>
        /// Locks the settings and flips the Start and Stop buttons. Setting it to true disables
        /// settings and Start and enables Stop. Setting it to false does the reverse.
        /// </summary>
        private bool IsSequenceStarted
        {
            get { return isSequenceStarted; }
            set
            {
                isSequenceStarted = value;
                WaveformSettingIsEnabled = !value;
                if (value)
                {
                    StartEnabled = false;
                    StopEnabled = true;
                }
                else
                {
                    StartEnabled = true;
                    StopEnabled = false;
                }
            }
        }

        /// <summary>
        /// The counter is editable only while settings are unlocked and AutoRepeat is off. The
        /// setters of WaveformSettingIsEnabled and AutoRepeat raise this property's change so the
        /// binding updates.
        /// </summary>
        public bool CounterIsEnabled
        {
            get
            {
                if (!WaveformSettingIsEnabled) return false;
                return !AutoRepeat;
            }
        }

        public bool BackgroundQueries
        {
            get { return backgroundQueries; }
            set
            {
                backgroundQueries = value;
                OnPropertyChanged(nameof(BackgroundQueries));
            }
        }

        public bool WaveformSettingIsEnabled
        {
            get { return waveformSettingIsEnabled; }
            set
            {
                waveformSettingIsEnabled = value;
                OnPropertyChanged(nameof(WaveformSettingIsEnabled));
                OnPropertyChanged(nameof(CounterIsEnabled));
            }
        }

        /// <summary>
        /// The two chart modes exclude each other. Setting one to true clears the other, but
        /// setting one to false does not turn the other on.
        /// </summary>
        public bool WaveformStaticChartMode
        {
            get { return waveformStaticChartMode; }
            set
            {
                waveformStaticChartMode = value;
                if (waveformStaticChartMode)
                {
                    WaveformRealTimeChartMode = false;
                }
                OnPropertyChanged(nameof(WaveformStaticChartMode));
            }
        }

        public bool WaveformRealTimeChartMode
        {
            get { return waveformRealTimeChartMode; }
            set
            {
                waveformRealTimeChartMode = value;
                if (value)
                {
                    WaveformStaticChartMode = false;
                }
                OnPropertyChanged(nameof(WaveformRealTimeChartMode));
            }
        }

        /// <summary>
        /// Setting VoltageMode to false is accepted only when CurrentMode is already true, so one
        /// mode stays on once either has been set. For example, CurrentMode = true sets currentMode
        /// and then calls VoltageMode = false, which now succeeds because CurrentMode is true.
        /// </summary>
        public bool VoltageMode
        {
            get { return voltageMode; }
            set
            {
                if (value)
                {
                    voltageMode = value;
                    CurrentMode = false;
                }
                else if (!value && voltageMode)
                {
                    if (CurrentMode)
                    {
                        voltageMode = value;
                    }
                }
                OnPropertyChanged(nameof(VoltageMode));
                if (voltageMode)
                {
                    WaveformChart.SetParameterAxisTitle(VoltageTitle);
                }
                // Re-raises Counter so its validation reruns after a mode change.
                RefreshInputs();
            }
        }

        /// <summary>
        /// Mirrors VoltageMode: turning this on clears VoltageMode, and turning it off is accepted
        /// only when VoltageMode is already on.
        /// </summary>
        public bool CurrentMode
        {
            get { return currentMode; }
            set
            {
                if (value)
                {
                    currentMode = value;
                    VoltageMode = false;
                }
                else if (!value && currentMode)
                {
                    if (VoltageMode)
                    {
                        currentMode = value;
                    }
                }
                OnPropertyChanged(nameof(CurrentMode));
                if (currentMode)
                {
                    WaveformChart.SetParameterAxisTitle(CurrentTitle);
                }
                RefreshInputs();
            }
        }

        public bool AutoRepeat
        {
            get { return autoRepeat; }
            set
            {
                autoRepeat = value;
                OnPropertyChanged(nameof(AutoRepeat));
                OnPropertyChanged(nameof(CounterIsEnabled));
            }
        }

        public bool StartWithOutputOn
        {
            get { return startWithOutputOn; }
            set
            {
                startWithOutputOn = value;
                OnPropertyChanged(nameof(StartWithOutputOn));
            }
        }

        public bool EndWithOutputOff
        {
            get { return endWithOutputOff; }
            set
            {
                endWithOutputOff = value;
                OnPropertyChanged(nameof(EndWithOutputOff));
            }
        }

        public bool StartEnabled
        {
            get { return startEnabled; }
            set
            {
                startEnabled = value;
                OnPropertyChanged(nameof(StartEnabled));
            }
        }

        public bool StopEnabled
        {
            get { return stopEnabled; }
            set
            {
                stopEnabled = value;
                OnPropertyChanged(nameof(StopEnabled));
            }
        }

        /// <summary>
        /// Created lazily on first access, so it is never null when read through this property.
        /// </summary>
        public ObservableCollection<WaveformFunction> Waveforms
        {
            get
            {
                if (waveforms == null)
                {
                    waveforms = new ObservableCollection<WaveformFunction>();
                }
                return waveforms;
            }
        }

        public string Counter
        {
            get { return counter; }
            set
            {
                counter = value;
                OnPropertyChanged(nameof(Counter));

            }
        }

        public string RemainingIterations
        {
            get { return remainingIterations; }
            set
            {
                remainingIterations = value;
                OnPropertyChanged(nameof(RemainingIterations));
            }
        }

        /// <summary>
        /// Registered through AddValidationDelegate and returns null when the value is valid.
        /// Traced cases: "5" gives null; "0" or "-3" parse but fail IsCounterValud and give the
        /// general warning; "3000000000" is all digits but overflows int and gives the range
        /// message (1 to Int32.MaxValue); the infinity parameter gives null; "abc" gives the
        /// general warning; empty gives null.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(Counter))
            {
                if (int.TryParse(Counter, out int CounterValue))
                {
                    if (IsCounterValud(CounterValue))
                    {
                        return null;
                    }
                    else
                    {
                        return UserWarnings.CounterGeneralOutOfRange;
                    }
                }
                else if (!string.IsNullOrEmpty(Counter) && IsNumber(Counter))
                {
                    return string.Format(UserWarnings.CounterRangeMessage, DefaultCounter, Int32.MaxValue);
                }
                else if (IsInfParameter(Counter))
                {
                    return null;
                }
                else if (!string.IsNullOrEmpty(Counter))
                {
                    return UserWarnings.CounterGeneralOutOfRange;
                }
            }
            return null;
        }

        #region Commands
        private ICommand addWaveCommand;
        public ICommand AddWaveCommand
        {
            get
            {
                if (addWaveCommand == null)
                {
                    addWaveCommand = new RelayCommand(AddWaveExecute);
                }

                return addWaveCommand;
            }
        }
        /// <summary>
        /// Appends one wave chosen in the child dialog. The dialog starts in the tab's current
        /// mode, and nothing is added when it closes without a Function.
        /// </summary>
        private async void AddWaveExecute()
        {
            if (Waveforms.Count >= MaxWaves)
            {
                BaseViewModel.NotifyErrorMessage($"Waveform sequence can hold up to {MaxWaves} waves.");
                return;
            }
            CreateWaveSettingView createWaveView = new CreateWaveSettingView()
            {
                IsModal = false
            };

            if (createWaveView.DataContext is CreateWaveSettingViewModel viewModel)
            {
                viewModel.IsWaveformCreator = true;
                viewModel.VoltageMode = VoltageMode;
                viewModel.CurrentMode = CurrentMode;
            }
            // The await completes when the child window closes, so the view model can be read for
            // the result afterwards.
            await ChildWindowManager.ShowChildWindowAsync(
                    (MahApps.Metro.Controls.MetroWindow)System.Windows.Application.Current.MainWindow, createWaveView,
                    ChildWindowManager.OverlayFillBehavior.WindowContent);
            if (createWaveView.DataContext is CreateWaveSettingViewModel viewModelpro)
            {
                if (viewModelpro.Function != null)
                {
                    IWaveformFunction waveform = viewModelpro.Function;
                    // The new wave goes at the end. AddWaveform assigns it number index + 1 and
                    // renumbers all rows.
                    int nextIndex = Waveforms.Count;
                    AddWaveform(waveform, nextIndex);
                }
            }
        }
        private ICommand showSequencerCommand;
        public ICommand ShowSequencerCommand
        {
            get
            {
                if (showSequencerCommand == null)
                {
                    showSequencerCommand = new RelayCommand(ShowSequencerExecute);
                }

                return showSequencerCommand;
            }
        }
        private void ShowSequencerExecute()
        {
            ShowWaveformChart();
        }
        private ICommand showRealTimeCommand;
        public ICommand ShowRealTimeCommand
        {
            get
            {
                if (showRealTimeCommand == null)
                {
                    showRealTimeCommand = new RelayCommand(ShowRealTimeExecute);
                }

                return showRealTimeCommand;
            }
        }
        /// <summary>
        /// async void because it is bound as a command. It awaits the confirmation prompt inside
        /// ShowRealTimeChart.
        /// </summary>
        private async void ShowRealTimeExecute()
        {
            await ShowRealTimeChart();
        }
        private ICommand startWaveformCommand;
        public ICommand StartWaveformCommand
        {
            get
            {
                if (startWaveformCommand == null)
                {
                    startWaveformCommand = new RelayCommand(StartWaveformExecute);
                }

                return startWaveformCommand;
            }
        }
        /// <summary>
        /// Runs the sequence under SequencerMutex. It does nothing when a run is already active. A
        /// blank counter runs without setting Counter or Infinity on the manager, a valid integer
        /// sets Counter, the infinity parameter sets Infinity, and any other value only shows an
        /// error.
        /// </summary>
        private async void StartWaveformExecute()
        {
            // The mutex stays held across the awaited dialog below. The continuation resumes on
            // the dispatcher thread, so ReleaseMutex runs on the thread that acquired it.
            SequencerMutex.WaitOne();
            if (Waveforms == null || Waveforms.Count() == 0)
            {
                BaseViewModel.NotifyErrorMessage("Please add at least one waveform to execute the sequence");
            }
            else
            {
                if (WaveformSequence != null && WaveformSequence.IsWaveformRunning())
                {
                }
                else
                {
                    bool RunTheSequence = false;
                    // A fresh manager is built from each row's Function in list order, so handlers
                    // are attached to this manager only.
                    WaveformSequence = new WaveformManager(Waveforms.Select(waveform => waveform.Function), Device);
                    WaveformSequence.AutoRepeat = AutoRepeat;
                    if (string.IsNullOrEmpty(Counter) || string.IsNullOrWhiteSpace(Counter))
                    {
                        RunTheSequence = true;
                    }
                    else
                    {
                        if (int.TryParse(Counter, out int CounterToInt) && IsCounterValud(CounterToInt))
                        {
                            WaveformSequence.Counter = CounterToInt;
                            RunTheSequence = true;
                        }
                        else if (IsInfParameter(Counter))
                        {
                            WaveformSequence.Infinity = true;
                            RunTheSequence = true;
                        }
                        else
                        {
                            RunTheSequence = false;
                            BaseViewModel.NotifyErrorMessage("Invalid counter value");
                        }
                    }
                    if (RunTheSequence)
                    {
                        WaveformSequence.WaveformStartedEvent += FireOnWaveformStartedEvent;
                        WaveformSequence.WaveformStoppedEvent += FireOnWaveformStoppedEvent;
                        WaveformSequence.WaveformIterationEvent += FireOnWaveformIterationEvent;

                        // In real-time mode the user may switch to the static chart. Declining
                        // keeps the real-time chart during the run.
                        if (WaveformRealTimeChartMode)
                        {
                            if (await NotifyDialogMessageYesNo(UserDialogMessages.WaveformRealTimeBadPerformanceTitle, UserDialogMessages.WaveformRealTimeSwitchPerformanceMessage))
                            {
                                ShowWaveformChart();
                            }
                        }
                        // Output is switched on before StartWaveform, and IsSequenceStarted is set
                        // first so the buttons lock before the run begins.
                        if (StartWithOutputOn)
                        {
                            Programming.SetOUTPut(OutputState.On);
                        }
                        IsSequenceStarted = true;
                        WaveformSequence.StartWaveform();
                    }

                }
            }
            SequencerMutex.ReleaseMutex();
        }

        private ICommand programmingModeChangedCommand;
        public ICommand ProgrammingModeChangedCommand
        {
            get
            {
                if (programmingModeChangedCommand == null)
                {
                    programmingModeChangedCommand = new RelayCommand(ProgrammingModeChangedExecute);
                }

                return programmingModeChangedCommand;
            }
        }
        /// <summary>
        /// Clears the chart and rows directly on the calling thread, unlike ClearChart, which posts
        /// to the dispatcher.
        /// </summary>
        private void ProgrammingModeChangedExecute()
        {
            WaveformChart.ClearAll();
            Waveforms.Clear();
        }
        private ICommand stopWaveformCommand;
        public ICommand StopWaveformCommand
        {
            get
            {
                if (stopWaveformCommand == null)
                {
                    stopWaveformCommand = new RelayCommand(StopWaveformExecute);
                }

                return stopWaveformCommand;
            }
        }
        /// <summary>
        /// IsStopping keeps repeated clicks from calling StopWaveform again until the stopped
        /// handler resets it.
        /// </summary>
        private void StopWaveformExecute()
        {
            SequencerMutex.WaitOne();
            if (!IsStopping)
            {
                IsStopping = true;
                if (WaveformSequence != null)
                {
                    WaveformSequence.StopWaveform();
                }
            }
            SequencerMutex.ReleaseMutex();
        }
        private ICommand loadWaveFromFileCommand;
        public ICommand LoadWaveFromFileCommand
        {
            get
            {
                if (loadWaveFromFileCommand == null)
                {
                    loadWaveFromFileCommand = new RelayCommand(LoadWaveFromFileExecute);
                }

                return loadWaveFromFileCommand;
            }
        }
        /// <summary>
        /// Loads a sequence file. If a run is active the user is asked to stop it first; declining
        /// aborts. The file's extension picks the loader. Loaded waves are added only if their
        /// count is within MaxWaves and all pass IsValidWaveform. The counter and the three flags
        /// are then taken from the file or reset to their defaults.
        /// </summary>
        private async void LoadWaveFromFileExecute()
        {
            string ErrorMessage = null;
            // The running check happens under the mutex, but the mutex is released before the
            // dialog. StopSequencer takes the mutex itself.
            SequencerMutex.WaitOne();
            if (IsSequenceStarted)
            {
                ErrorMessage = "Can't load new sequence while the current sequence running." + Environment.NewLine
                + "Do you want to stop the sequence?";
            }
            SequencerMutex.ReleaseMutex();
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                if (await BaseViewModel.NotifyDialogMessageYesNo("Sequence  Already Running", ErrorMessage))
                {
                    // StopSequencer blocks until the manager reports that it is no longer running.
                    StopSequencer();
                }
                else return;
            }
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Filter = FileFilters,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Title = "Load an Wave File"
                };

                if (openFileDialog.ShowDialog() == true)
                {
                    string Path = openFileDialog.FileName;
                    // Extensions are compared exactly as returned. A file whose extension matches
                    // no branch loads nothing, so the functions stay unset and the counter and
                    // flags fall back to their defaults below.
                    string FileExtension = System.IO.Path.GetExtension(openFileDialog.FileName);
                    if (FileExtension != null)
                    {
                        WaveformsLoader waveformsLoader = new WaveformsLoader(RatedVoltage,RatedCurrent);
                        if (FileExtension == ".csv")
                        {
                            waveformsLoader.LoadCSVWaveform(Path);
                        }
                        else if (FileExtension == ".xlsx" || FileExtension == ".xls")
                        {
                            waveformsLoader.LoadEXCELWaveform(Path);
                        }
                        else if (FileExtension == ".txt")
                        {
                            waveformsLoader.LoadTXTWaveform(Path);
                        }
                        if (waveformsLoader.WaveformFunctions != null && waveformsLoader.WaveformFunctions.Count() > 0)
                        {
                            if (waveformsLoader.WaveformFunctions.Count() <= MaxWaves)
                            {
                                // ClearChart and AddWaveform both post to the dispatcher, so the
                                // clear runs before the inserts queued after it.
                                ClearChart();
                                // The first wave decides the tab's mode. This must happen before
                                // validation, because GetMaxParameter and GetMinParameter read the
                                // mode.
                                IWaveformFunction randomWaveform = waveformsLoader.WaveformFunctions.FirstOrDefault();
                                if (randomWaveform.Mode == EWaveformMode.Voltage)
                                {
                                    VoltageMode = true;
                                }
                                else if (randomWaveform.Mode == EWaveformMode.Current)
                                {
                                    CurrentMode = true;
                                }
                                // Stops at the first out-of-range wave. SetDefaultConfiguration
                                // then queues another clear behind the inserts already queued, so
                                // none of the loaded waves remain. The method returns before the
                                // counter and flags are applied.
                                bool IsAllWaveformsValid = true;
                                foreach (IWaveformFunction waveform in waveformsLoader.WaveformFunctions)
                                {
                                    if(!IsValidWaveform(waveform))
                                    {
                                        IsAllWaveformsValid = false;
                                        SetDefaultConfiguration();
                                        break;
                                    }
                                    int nextIndex = Waveforms.Count;
                                    AddWaveform(waveform, nextIndex);     
                                }
                                if (!IsAllWaveformsValid)
                                {
                                    BaseViewModel.NotifyErrorMessage("Waveform sequence is out of range according to the power supply rating.");
                                    return;
                                }
                            }
                            else
                            {
                                BaseViewModel.NotifyErrorMessage(
                                    $"Waveform sequence can hold up to {MaxWaves} waves. " + Environment.NewLine
                                    + $"Current file contains {waveformsLoader.WaveformFunctions.Count()} waves and exceed maximum waves limitation.");
                                return;
                            }
                        }
                        // Any integer of 0 or more is accepted here, so "0" loads even though
                        // Validation flags it.
                        if (waveformsLoader.Counter != null &&
                            int.TryParse(waveformsLoader.Counter, out int CounterValue) && CounterValue >= 0)
                        {
                            Counter = waveformsLoader.Counter.ToString();
                        }
                        else if (waveformsLoader.Counter != null && IsInfParameter(waveformsLoader.Counter))
                        {
                            Counter = InfinityParameter;
                        }
                        else
                        {
                            Counter = string.Empty;
                        }
                        if (waveformsLoader.AutoRepeat != null)
                        {
                            AutoRepeat = (bool)waveformsLoader.AutoRepeat;
                        }
                        else
                        {
                            AutoRepeat = false;
                        }
                        if (waveformsLoader.StartWithOutputOn != null)
                        {
                            StartWithOutputOn = (bool)waveformsLoader.StartWithOutputOn;
                        }
                        else
                        {
                            StartWithOutputOn = false;
                        }
                        if (waveformsLoader.EndWithOutputOff != null)
                        {
                            EndWithOutputOff = (bool)waveformsLoader.EndWithOutputOff;
                        }
                        else
                        {
                            EndWithOutputOff = false;
                        }
                        // An error is shown only when the file yielded nothing at all.
                        if (waveformsLoader.Counter == null && waveformsLoader.AutoRepeat == null && waveformsLoader.StartWithOutputOn == null 
                            && waveformsLoader.EndWithOutputOff == null && waveformsLoader.WaveformFunctions == null)
                        {
                            BaseViewModel.NotifyErrorMessage(UserDialogMessages.LoadFileField);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GUILogger.LogToFile(ex, UserDialogMessages.LoadFileField);
                BaseViewModel.NotifyErrorMessage(UserDialogMessages.LoadFileField);
            }
        }
        private ICommand saveWaveToFileCommand;
        public ICommand SaveWaveToFileCommand
        {
            get
            {
                if (saveWaveToFileCommand == null)
                {
                    saveWaveToFileCommand = new RelayCommand(SaveWaveToFileExecute);
                }

                return saveWaveToFileCommand;
            }
        }
        /// <summary>
        /// Saves the rows, counter and flags. The dialog result is not checked; an empty FileName
        /// after a cancel skips saving. The counter is written only when it is an integer of 0 or
        /// more or the infinity parameter. An extension matching no branch writes nothing.
        /// </summary>
        private void SaveWaveToFileExecute()
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    Filter = FileFilters,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Title = "Save an Wave File"
                };
                saveFileDialog.ShowDialog();
                if (saveFileDialog.FileName != string.Empty)
                {
                    string Path = saveFileDialog.FileName;
                    string FileExtension = System.IO.Path.GetExtension(saveFileDialog.FileName);
                    if (FileExtension != null)
                    {
                        // Built from the current rows; an empty list is reported through the
                        // EmptyWaveformException catch below.
                        WaveformsSaver waveformsSaver = new WaveformsSaver(Waveforms);
                        if (int.TryParse(Counter, out int CounterValue) && CounterValue >= 0)
                        {
                            waveformsSaver.Counter = CounterValue.ToString();
                        }
                        else if (IsInfParameter(Counter))
                        {
                            waveformsSaver.Counter = Counter.ToString();
                        }
                        waveformsSaver.StartWithOutputOn = StartWithOutputOn;
                        waveformsSaver.EndWithOutputOff = EndWithOutputOff;
                        waveformsSaver.AutoRepeat = AutoRepeat;
                        if (FileExtension == ".txt")
                        {
                            waveformsSaver.StoreWaveToTXT(saveFileDialog.FileName);
                        }
                        else if (FileExtension == ".csv")
                        {
                            waveformsSaver.StoreWaveToCSV(saveFileDialog.FileName);
                        }
                        else if (FileExtension == ".xlsx" || FileExtension == ".xls")
                        {
                            waveformsSaver.StoreWaveToEXCEL(saveFileDialog.FileName);
                        }
                    }
                }
            }
            catch (EmptyWaveformException)
            {
                BaseViewModel.NotifyErrorMessage(UserDialogMessages.EmptyWaveformStoreField);
            }
            catch {
                BaseViewModel.NotifyErrorMessage(UserDialogMessages.SaveFileField);
            }
        }
        private ICommand selectionChangedCommand;
        public ICommand SelectionChangedCommand
        {
            get
            {
                if (selectionChangedCommand == null)
                {
                    selectionChangedCommand = new RelayCommand(SelectionChangedExecute);
                }

                return selectionChangedCommand;
            }
        }

        private void SelectionChangedExecute()
        {
            RefreshInputs();
        }

        #endregion
        /// <summary>
        /// Returns true when BackgroundQueries is false. The started and stopped handlers switch
        /// background queries only in that case.
        /// </summary>
        private bool IsStoppingdBackgroundQueries()
        {
            return !BackgroundQueries;
        }
        /// <summary>
        /// Resets all state. The mutex is created here and nowhere else. VoltageMode = true sets
        /// the chart's axis title. The maxima come from the product strings and the minima are "0".
        /// SetDefaultConfiguration queues a clear and a reset of the counter and mode.
        /// </summary>
        private void InitialClass()
        {
            SequencerMutex = new Mutex();
            IsSequenceStarted = false;
            IsLastActiveChangedRefused = false;
            IsStopping = false;
            AutoRepeat = false;
            StartWithOutputOn = false;
            EndWithOutputOff = false;
            VoltageMode = true;
            CurrentMode = false;
            BackgroundQueries = true;
            Counter = DefaultCounter.ToString();
            RemainingIterations = String.Empty;
            MaxVoltage = string.Empty;
            MinVoltage = string.Empty;
            MaxCurrent = string.Empty;
            MinCurrent = string.Empty;
            MaxVoltage = Product.GetMaxVoltage();
            MinVoltage = 0.ToString();
            MaxCurrent = Product.GetMaxCurrent();
            MinCurrent = 0.ToString();
            SetDefaultConfiguration();
            ShowWaveformChart();
        }

        /// <summary>
        /// Returns NaN when no mode is set or the stored string does not parse. Every comparison
        /// with NaN is false, so IsValidWaveform then accepts any value. For example, MaxVoltage ""
        /// gives NaN, and Start &gt; NaN is false.
        /// </summary>
        private double GetMinParameter()
        {
            if (VoltageMode)
            {
                if (double.TryParse(MinVoltage, out double minVoltage))
                {
                    return minVoltage;
                }
            }
            else if (CurrentMode)
            {
                if (double.TryParse(MinCurrent, out double minCurrent))
                {
                    return minCurrent;
                }
            }
            return double.NaN;
        }

        private double GetMaxParameter()
        {
            if (VoltageMode)
            {
                if (double.TryParse(MaxVoltage, out double maxVoltage))
                {
                    return maxVoltage;
                }
            }
            else if (CurrentMode)
            {
                if (double.TryParse(MaxCurrent, out double maxCurrent))
                {
                    return maxCurrent;
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Setting Counter to empty and back raises two change notifications, which reruns the
        /// bound validation without changing the value.
        /// </summary>
        private void RefreshInputs()
        {
            string resetSequenceTempValue = Counter;
            Counter = string.Empty;
            Counter = resetSequenceTempValue;
        }

        /// <summary>
        /// Posted asynchronously to the dispatcher. It inserts the row and the chart line at the
        /// same index, renumbers every row, and subscribes this view model to the row's remove and
        /// edit events.
        /// </summary>
        private void AddWaveform(IWaveformFunction wavefornFunction, int index)
        {
            SynchronizeDispatcher.BeginInvokeDispatcher(() =>
            {
                WaveformFunction waveform = new WaveformFunction(wavefornFunction, index + 1);
                waveform.RemoveWaveformEvent += FireOnRemoveWaveform;
                waveform.EditWaveformEvent += FireOnEditWaveformEvent;
                Waveforms.Insert(index, waveform);
                UpdateWaveformNumbers();

                WaveformChart.Insert(waveform.Function.Points, index);
            });
        }

        /// <summary>
        /// Runs synchronously on the dispatcher, so the row and line are gone before the caller
        /// continues. FireOnEditWaveformEvent relies on this before re-adding at the same index.
        /// </summary>
        private void RemoveWaveform(int index)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                WaveformChart.RemoveLine(index);
                Waveforms.RemoveAt(index);
                UpdateWaveformNumbers();
            }); ;
        }

        /// <summary>
        /// Numbers rows from 1 in list order. The remove and edit handlers turn a number back into
        /// an index by subtracting 1.
        /// </summary>
        private void UpdateWaveformNumbers()
        {
            int Number = 1;
            foreach (WaveformFunction waveform in Waveforms)
            {
                waveform.WaveformNumber = Number++;
            }
        }

        private void ClearChart()
        {
            SynchronizeDispatcher.BeginInvokeDispatcher(() =>
            {
                WaveformChart.ClearAll();
                Waveforms.Clear();
            }); ;
        }

        /// <summary>
        /// Holds the mutex while it stops the run, then polls every 50 ms until the manager reports
        /// it is not running. This blocks the calling thread for the whole wait.
        /// </summary>
        private void StopSequencer()
        {
            SequencerMutex.WaitOne();
            if (WaveformSequence != null && WaveformSequence.IsWaveformRunning())
            {
                WaveformSequence.StopWaveform();
                while (WaveformSequence != null)
                {
                    if (!WaveformSequence.IsWaveformRunning())
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
            }
            SequencerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Bounds are inclusive and depend on the current mode. Linear waves check Start and End;
        /// triangle, sine, sawtooth and square waves also check Amplitude. Other types pass. For
        /// example, in voltage mode with max "30", a sine with amplitude 35 fails.
        /// </summary>
        private bool IsValidWaveform(IWaveformFunction waveform)
        {
            double maxValue = GetMaxParameter();
            double minValue = GetMinParameter();
            if (waveform is LinearWaveformFunction linearFunction)
            {
                if (linearFunction.Start > maxValue || linearFunction.Start < minValue || linearFunction.End > maxValue || linearFunction.End < minValue)
                {
                    return false;
                }
            }
            else if (waveform is TriangleWaveformFunction triangleFunction)
            {
                if (triangleFunction.Start > maxValue || triangleFunction.Start < minValue || triangleFunction.End > maxValue || triangleFunction.End < minValue)
                {
                    return false;
                }
                else if (triangleFunction.Amplitude > maxValue || triangleFunction.Amplitude < minValue)
                {
                    return false;
                }
            }
            else if (waveform is SineWaveformFunction sineFunction)
            {
                if (sineFunction.Start > maxValue || sineFunction.Start < minValue || sineFunction.End > maxValue || sineFunction.End < minValue)
                {
                    return false;
                }
                else if (sineFunction.Amplitude > maxValue || sineFunction.Amplitude < minValue)
                {
                    return false;
                }
            }
            else if (waveform is SawtoothWaveformFunction sawtoothFunction)
            {
                if (sawtoothFunction.Start > maxValue || sawtoothFunction.Start < minValue || sawtoothFunction.End > maxValue || sawtoothFunction.End < minValue)
                {
                    return false;
                }
                else if (sawtoothFunction.Amplitude > maxValue || sawtoothFunction.Amplitude < minValue)
                {
                    return false;
                }
            }
            else if (waveform is SquareWaveformFunction squareFunction)
            {
                if (squareFunction.Start > maxValue || squareFunction.Start < minValue || squareFunction.End > maxValue || squareFunction.End < minValue)
                {
                    return false;
                }
                else if (squareFunction.Amplitude > maxValue || squareFunction.Amplitude < minValue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both steps are posted to the dispatcher, so they run after any queued inserts and undo
        /// them.
        /// </summary>
        private void SetDefaultConfiguration()
        {
            ClearChart();
            SynchronizeDispatcher.BeginInvokeDispatcher(() => {
                Counter = DefaultCounter.ToString();
                VoltageMode = true;
            });
        }

        public void StartMonitor()
        {
            RealTimeChart.StartMonitor();
        }

        public void StopMonitor()
        {
            RealTimeChart.StopMonitor();
        }

        /// <summary>
        /// During a run the user must confirm the switch. Declining shows the static chart instead.
        /// </summary>
        private async Task ShowRealTimeChart()
        {
            if (!IsSequenceStarted || await NotifyDialogMessageYesNo(UserDialogMessages.WaveformRealTimeBadPerformanceTitle, UserDialogMessages.WaveformRealTimeBadPerformanceMessage))
            {
                WaveformChart.IsChartVisible(false);
                RealTimeChart.IsChartVisible(true);
                WaveformRealTimeChartMode = true;
                StartMonitor();
            }
            else
            {
                ShowWaveformChart();
            }
        }
        /// <summary>
        /// Stops real-time monitoring before the static chart is shown.
        /// </summary>
        private void ShowWaveformChart()
        {
            StopMonitor();
            
            WaveformStaticChartMode = true;
            WaveformChart.IsChartVisible(true);
            RealTimeChart.IsChartVisible(false);
        }

        /// <summary>
        /// Returns true only if every character is a digit; char.IsDigit also accepts non-ASCII
        /// digits. An empty string returns true, but Validation checks for empty first.
        /// </summary>
        private bool IsNumber(string s)
        {
            foreach (char c in s)
            {
                if (!char.IsDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The upper bound holds for every int, so this amounts to counter &gt;= 1.
        /// </summary>
        private bool IsCounterValud(int counter)
        {
            return counter >= 1 && counter <= Int32.MaxValue;
        }

        /// <summary>
        /// Validation is registered before InitialClass sets Counter, and InitialClass creates the
        /// mutex used by the commands.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            ShowWaveformChart();
            AddValidationDelegate(Validation);
            InitialClass();
        }

        /// <summary>
        /// On activation, unless the last deactivation was refused, it makes sure a mode is set,
        /// shows the static chart and resets the real-time axes. On deactivation during a run, the
        /// user chooses between stopping, which also stops monitoring and re-enables background
        /// queries, and refusing. Refusing sets e.Refuse and the flag, and the next activation only
        /// clears the flag.
        /// </summary>
        protected override async Task FireIsActivatedChanged(TabStateEvent e)
        {
            if (e.IsActive)
            {
                if (!IsLastActiveChangedRefused)
                {
                    IsLastActiveChangedRefused = false;
                    if (!VoltageMode && !CurrentMode)
                    {
                        VoltageMode = true;
                    }
                    ShowWaveformChart();
                    RealTimeChart.ChangedAxes(10, MaxChartVoltage, MaxChartCurrent);
                }
                else
                {
                    IsLastActiveChangedRefused = false;
                }                
            }
            else
            {
                var CurrentWaveformSequence = WaveformSequence;
                if (CurrentWaveformSequence != null && CurrentWaveformSequence.IsWaveformRunning())
                {
                    
                    if (await BaseViewModel.NotifyDialogMessageYesNo("Waveform is running", "Do you want to stop waveform sequence?"))
                    {
                        StopSequencer();
                        StopMonitor();
                        BackgroundQueriesEnable(true);
                    }
                    else
                    {
                        e.Refuse = true;
                        IsLastActiveChangedRefused = true;
                    }
                }
                else
                {
                    BackgroundQueriesEnable(true);
                }
            }
        }

        /// <summary>
        /// Row numbers start at 1, so number 3 removes index 2.
        /// </summary>
        private void FireOnRemoveWaveform(object sender, RemoveWaveformEvent e)
        {
            int index = e.WaveformNumber - 1;
            RemoveWaveform(index);
        }
        
        /// <summary>
        /// The index is taken before the dialog opens. When the dialog returns a Function, the old
        /// row is removed synchronously and the new one is queued at the same index. A cancel
        /// leaves the old row unchanged.
        /// </summary>
        private async void FireOnEditWaveformEvent(object sender, EditWaveformEvent e)
        {
            int index = e.WaveformNumber - 1;
            WaveformFunction oldWaveform = Waveforms[index];
            CreateWaveSettingView editWaveView = new CreateWaveSettingView()
            {
                IsModal = false
            };

            if (editWaveView.DataContext is CreateWaveSettingViewModel viewModel)
            {
                viewModel.IsWaveformCreator = true;
                viewModel.VoltageMode = VoltageMode;
                viewModel.CurrentMode = CurrentMode;
                viewModel.EditInitailize(oldWaveform.Function);
            }
            await ChildWindowManager.ShowChildWindowAsync(
                    (MahApps.Metro.Controls.MetroWindow)System.Windows.Application.Current.MainWindow, editWaveView,
                    ChildWindowManager.OverlayFillBehavior.WindowContent);
            if (editWaveView.DataContext is CreateWaveSettingViewModel viewModelpro)
            {
                if (viewModelpro.Function != null)
                {
                    RemoveWaveform(index);
                    IWaveformFunction waveform = viewModelpro.Function;
                    AddWaveform(waveform, index);
                }
            }
        }
        /// <summary>
        /// A lost connection stops any running sequence and blocks until it has stopped.
        /// </summary>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            if (!e.IsConnected)
            {
                StopSequencer();
            }
        }
        /// <summary>
        /// For a finite run, a counter of 5 after 2 iterations shows "3".
        /// </summary>
        private void FireOnWaveformIterationEvent(object sender, WaveformIterationEvent e)
        {
            if (e.IsInfinity)
            {
                RemainingIterations = InfinityParameter;
            }
            else
            {
                RemainingIterations = (e.Counter - e.Iterations).ToString();
            }
        }
        private void FireOnWaveformStartedEvent(object sender, WaveformStartedEvent e)
        {
            if (IsStoppingdBackgroundQueries())
            {
                BackgroundQueriesEnable(false);
            }
        }
        /// <summary>
        /// The state reset runs on the dispatcher under the mutex, which unlocks the settings and
        /// allows a new start. The output-off command, the text clear and re-enabling background
        /// queries run on the thread that raised the event.
        /// </summary>
        private void FireOnWaveformStoppedEvent(object sender, WaveformStoppedEvent e)
        {
            SynchronizeDispatcher.BeginInvokeDispatcher(() =>
            {
                SequencerMutex.WaitOne();
                IsStopping = false;
                IsSequenceStarted = false;
                WaveformSequence = null;
                SequencerMutex.ReleaseMutex();
            }) ;
            if (EndWithOutputOff)
            {
                Programming.SetOUTPut(OutputState.Off);
            }
            RemainingIterations = String.Empty;
            if (IsStoppingdBackgroundQueries())
            {
                BackgroundQueriesEnable(true);
            }
        }

    }

}
