/*
 * Drives a tab that sets a DC supply's voltage, current and power, switches its output, and plots
 * measured and programmed values on a live chart. Set commands send the typed text through
 * Programming and, once a set is accepted, query the state back. Output toggles use
 * IsChangeOutputStateCommandSent and two timestamps so that background polls cannot overwrite a
 * change made from the UI. While the tab is active, a 2-second timer polls output state, mode and,
 * on GenesysPlusDC, measured power. Self-repeating query loops feed samples into chartRepository,
 * and a separate timer redraws the chart at a rate set by the time scale. InitializeViewModel must
 * run before any command, because it creates TimeScaleMutex and the range text that Validation
 * reads.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Control
{
    /// <summary>
    /// Members not declared here, such as Product, Programming, On, Off, MaxParameterPrefix and the
    /// message-option helpers, come from the base classes; each request passes a callback that
    /// handles the device's reply.
    /// </summary>
    internal class ControlViewModel : BaseDCViewModel
    {
        /// <summary>
        /// Sample store for the chart: the query callbacks append every parsed voltage and current
        /// value, and OnActivatedChanged clears it whenever the tab's activation changes.
        /// </summary>
        private IChartRepository chartRepository;

        #region Individual ViewModels
        /// <summary>
        /// Injected chart view model that does the drawing, zoom, legend, axes and bitmap capture;
        /// this class only forwards settings and timing to it.
        /// </summary>
        public LineChartViewModel ChartViewModel { get; private set; }
        #endregion

        #region Private members
        private const string Name = "Basic Control & Monitor";

        #region Chart Members

        /// <summary>
        /// Multiplies the product's maximum voltage and rated current to get the graph's upper
        /// level; a 60 V maximum gives a top of about 66 V.
        /// </summary>
        private const double GraphEdgeMargin = +1.1;
        /// <summary>
        /// Number of time divisions sent to the chart with each axis update.
        /// </summary>
        private const int NumberOfDevisions = 10;
        /// <summary>
        /// Milliseconds per division for each time scale, matching the unit labels below; with ten
        /// divisions the 100 ms scale spans 1 s and the hour scale spans 10 hours.
        /// </summary>
        private const int HundredMillePerDevison = 100;
        private const int SeconedPerDevison = 1000;
        private const int MinutePerDevison = 60000;
        private const int HourPerDevison = 3600000;
        /// <summary>
        /// Redraw periods in ms picked by CalculatTimerInterval: 50 for the 100 ms and second
        /// scales, 2000 for minutes, 3000 for hours.
        /// </summary>
        private const int HighChartRefreshInterval = 50;
        private const int MediumChartRefreshInterval = 2000;
        private const int LowChartRefreshInterval = 3000;
        private const string m100TimeUnit = "100 ms";
        private const string SecondTimeUnit = "1 s";
        private const string HourTimeUnit = "1 hr";
        private const string MinuteTimeUnit = "1 min";
        /// <summary>
        /// Period in ms of the status poll; TimerDelay 0 makes the status timer and the redraw
        /// timer fire as soon as they are created.
        /// </summary>
        private const int SlowTimerRoutineInterval = 2000;
        private const int TimerDelay = 0;
        /// <summary>
        /// Current ms per division, set by InitialMembers and by the worker thread in
        /// ScaleChangedExecute, and passed to the chart on every redraw.
        /// </summary>
        private int TimePerDevision;
        /// <summary>
        /// Upper graph levels; they stay NaN when the product value does not parse, and
        /// SetAxisLines passes them on unchanged.
        /// </summary>
        private double HighLevelVoltageGraph = Double.NaN;
        private double HighLevelCurrentGraph = Double.NaN;

        #region status messages
        /// <summary>
        /// Lower-case output mode answers, matched in UpdateOutputMode after the answer has been
        /// lower-cased.
        /// </summary>
        private const string OutputOFFModeByTxt = "off";
        private const string OutputCCModeByTxt = "cc";
        private const string OutputCVModeByTxt = "cv";
        private const string OutputCPModeByTxt = "cp";
        #endregion
        #endregion
        #endregion

        #region Properties

        #region ranges
        /// <summary>
        /// Range bounds kept as text so they can go straight into warning messages; empty until a
        /// connected InitialClass fills them, and the minimums are then "0".
        /// </summary>
        private string MaxVoltage;
        private string MinVoltage;
        private string MaxCurrent;
        private string MinCurrent;
        private string MaxPower;
        private string MinPower;
        #endregion
        /// <summary>
        /// True from an output toggle until its reply chain ends; while it is set,
        /// UpdateOutputState ignores background polls.
        /// </summary>
        private bool IsChangeOutputStateCommandSent;
        /// <summary>
        /// Read by each self-repeating query loop after every answer; once it is false, that loop
        /// sends no further query.
        /// </summary>
        private bool IsActivated;
        /// <summary>
        /// Gates redraws in UpdateChart; cleared while the chart is frozen and while a mouse button
        /// is held on it.
        /// </summary>
        private bool CanUpdate;
        /// <summary>
        /// Created in InitialMembers; serializes the check-and-clear of ScaleEnabled in
        /// ScaleChangedExecute.
        /// </summary>
        Mutex TimeScaleMutex;
        /// <summary>
        /// Time of the last accepted UI output change; UpdateOutputState compares it with
        /// DateTimeFromBackground.
        /// </summary>
        private DateTime DateTimeFromUI;
        /// <summary>
        /// Time the last status batch was sent from the poll timer.
        /// </summary>
        private DateTime DateTimeFromBackground;
        /// <summary>
        /// Lets a new status batch be sent; cleared when a batch goes out and set again in
        /// UpdateOutputMode, so the next batch waits for a mode reply.
        /// </summary>
        private bool IsMessagesReceived;

        #region Text parameters

        #region Input text Fields
        /// <summary>
        /// Backing text for the set-point inputs and the measured readouts; the measured ones are
        /// written from worker threads in the query callbacks.
        /// </summary>
        private string inputVoltage;
        private string measuredVoltage;
        public string inputCurrent;
        private string measuredCurrent;
        public string inputPower;
        private string measuredPower;
        #endregion

        /// <summary>
        /// Raw voltage text as typed; SetVoltageExecute sends it unparsed, and Validation checks it
        /// by property name.
        /// </summary>
        public string InputVoltage
        {
            get => inputVoltage;
            set
            {
                inputVoltage = value;
                OnPropertyChanged(nameof(InputVoltage));
            }
        }
        /// <summary>
        /// Readout text updated from query answers, either the raw answer or a reformatted number
        /// in the chained path.
        /// </summary>
        public string MeasuredVoltage
        {
            get => measuredVoltage;
            set
            {
                measuredVoltage = value;
                OnPropertyChanged(nameof(MeasuredVoltage));
            }
        }
        /// <summary>
        /// Placeholder text for the empty voltage box; like the other watermarks it is constant.
        /// </summary>
        public string InputVoltageWatermark
        {
            get
            {
                return "Set voltage";
            }
        }
        /// <summary>
        /// Raw current text as typed; it follows the same send and validation path as InputVoltage.
        /// </summary>
        public string InputCurrent
        {
            get => inputCurrent;
            set
            {
                inputCurrent = value;
                OnPropertyChanged(nameof(InputCurrent));
            }

        }
        public string MeasuredCurrent
        {
            get => measuredCurrent;
            set
            {
                measuredCurrent = value;
                OnPropertyChanged(nameof(MeasuredCurrent));
            }
        }
        public string InputCurrentWatermark
        {
            get => "Set current";
        }
        /// <summary>
        /// Raw power text as typed; the power fields are shown only when PowerVisibility is
        /// Visible.
        /// </summary>
        public string InputPower
        {
            get => inputPower;
            set
            {
                inputPower = value;
                OnPropertyChanged(nameof(InputPower));
            }
        }
        /// <summary>
        /// Readout filled by UpdateMeasuredPower, either from the status poll or after an accepted
        /// power set.
        /// </summary>
        public string MeasuredPower
        {
            get => measuredPower;
            set
            {
                measuredPower = value;
                OnPropertyChanged(nameof(MeasuredPower));
            }
        }
        public string InputPowerWatermark
        {
            get
            {
                return "Set power";
            }
        }
        #endregion

        #region Boolean parameters

        #region private members
        private Visibility powerVisibility;
        private bool output;
        private bool outputEnable;
        private bool outputCCMode;
        private bool outputCVMode;
        private bool outputCPMode;
        private Visibility cPVisibility;
        private bool outputOFFMode;
        private bool isMeasuredVoltageSeriesEnabled;
        private bool isProgramingVoltageSeriesEnabled;
        private bool isMeasuredCurrentSeriesEnabled;
        private bool isProgramingCurrentSeriesEnabled;
        private bool measuredVoltageSeriesChecked;
        private bool programingVoltageSeriesChecked;
        private bool measuredCurrentSeriesChecked;
        private bool programingCurrentSeriesChecked;

        private bool voltageZoomEnabled;
        private bool currentZoomEnabled;

        private volatile bool scaleEnabled;

        private bool hundredMilliScaleMode;
        private bool secondScaleMode;
        private bool minuteScaleMode;
        private bool hourScaleMode;

        private bool chartFreeze;
        private bool autoZoomEnabled;
        private bool capturingEnabled;
        #endregion
        /// <summary>
        /// Set in InitializeViewModel: Visible only for GenesysPlusDC, collapsed for every other
        /// series.
        /// </summary>
        public Visibility PowerVisibility
        {
            get => powerVisibility;
            set
            {
                powerVisibility = value;
                OnPropertyChanged(nameof(PowerVisibility));
            }
        }
        /// <summary>
        /// Output state last known for the device; OutputStateChangedExecute sends the opposite of
        /// this value, so it must track the device before a toggle.
        /// </summary>
        public bool Output
        {
            get => output;
            set
            {
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }
        /// <summary>
        /// Enables the output toggle; it is cleared while a toggle is pending and set again when
        /// the reply chain ends or the set is rejected.
        /// </summary>
        public bool OutputEnable
        {
            get => outputEnable;
            set
            {
                outputEnable = value;
                OnPropertyChanged(nameof(OutputEnable));
            }
        }
        /// <summary>
        /// Setting any of the four mode flags true clears the other three, so at most one is true;
        /// the nested setters receive false and do not cascade further. Setting a flag false leaves
        /// the others as they are.
        /// </summary>
        public bool OutputCCMode
        {
            get => outputCCMode;
            set
            {
                outputCCMode = value;
                if (value)
                {
                    OutputCVMode = false;
                    OutputOFFMode = false;
                    OutputCPMode = false;
                }
                OnPropertyChanged(nameof(OutputCCMode));
            }
        }
        public bool OutputCVMode
        {
            get => outputCVMode;
            set
            {
                outputCVMode = value;
                if (value)
                {
                    OutputOFFMode = false;
                    OutputCCMode = false;
                    OutputCPMode = false;
                }
                OnPropertyChanged(nameof(OutputCVMode));
            }
        }
        public bool OutputCPMode
        {
            get => outputCPMode;
            set
            {
                outputCPMode = value;
                if (value)
                {
                    OutputCVMode = false;
                    OutputOFFMode = false;
                    OutputCCMode = false;
                }
                OnPropertyChanged(nameof(OutputCPMode));
            }
        }

        /// <summary>
        /// Visible only after a connected initialization on GenesysPlusDC; collapsed otherwise.
        /// </summary>
        public Visibility CPVisibility
        {
            get => cPVisibility;
            set
            {
                cPVisibility = value;
                OnPropertyChanged(nameof(CPVisibility));
            }
        }
        public bool OutputOFFMode
        {
            get => outputOFFMode;
            set
            {
                outputOFFMode = value;
                if (value)
                {
                    OutputCVMode = false;
                    OutputCCMode = false;
                    OutputCPMode = false;
                }
                OnPropertyChanged(nameof(OutputOFFMode));
            }
        }

        /// <summary>
        /// Has no field of its own; it reads and writes the legend state held by ChartViewModel.
        /// </summary>
        public bool IsLegendVisible
        {
            get => ChartViewModel.GetLegendVisibility();
            set
            {
                ChartViewModel.SetLegendVisibility(value);
                OnPropertyChanged(nameof(IsLegendVisible));
            }
        }
        #region Chart parameters
        #region Series Visibility
        /// <summary>
        /// The Enabled flags switch the series toggles on or off as a group; InitialGraph sets all
        /// four to the connection state.
        /// </summary>
        public bool IsMeasuredVoltageSeriesEnabled
        {
            get => isMeasuredVoltageSeriesEnabled;
            set
            {
                isMeasuredVoltageSeriesEnabled = value;
                OnPropertyChanged(nameof(IsMeasuredVoltageSeriesEnabled));
            }
        }
        public bool IsProgramingVoltageSeriesEnabled
        {
            get => isProgramingVoltageSeriesEnabled;
            set
            {
                isProgramingVoltageSeriesEnabled = value;
                OnPropertyChanged(nameof(IsProgramingVoltageSeriesEnabled));
            }
        }
        public bool IsMeasuredCurrentSeriesEnabled
        {
            get => isMeasuredCurrentSeriesEnabled;
            set
            {
                isMeasuredCurrentSeriesEnabled = value;
                OnPropertyChanged(nameof(IsMeasuredCurrentSeriesEnabled));
            }
        }
        public bool IsProgramingCurrentSeriesEnabled
        {
            get => isProgramingCurrentSeriesEnabled;
            set
            {
                isProgramingCurrentSeriesEnabled = value;
                OnPropertyChanged(nameof(IsProgramingCurrentSeriesEnabled));
            }
        }
        /// <summary>
        /// The Checked flags choose which series are drawn; SeriesSelectionChangedExecute passes
        /// all four to the chart.
        /// </summary>
        public bool MeasuredVoltageSeriesChecked
        {
            get => measuredVoltageSeriesChecked;
            set
            {
                measuredVoltageSeriesChecked = value;
                OnPropertyChanged(nameof(MeasuredVoltageSeriesChecked));
            }
        }
        public bool ProgramingVoltageSeriesChecked
        {
            get => programingVoltageSeriesChecked;
            set
            {
                programingVoltageSeriesChecked = value;
                OnPropertyChanged(nameof(ProgramingVoltageSeriesChecked));
            }
        }
        public bool MeasuredCurrentSeriesChecked
        {
            get => measuredCurrentSeriesChecked;
            set
            {
                measuredCurrentSeriesChecked = value;
                OnPropertyChanged(nameof(MeasuredCurrentSeriesChecked));
            }
        }
        public bool ProgramingCurrentSeriesChecked
        {
            get => programingCurrentSeriesChecked;
            set
            {
                programingCurrentSeriesChecked = value;
                OnPropertyChanged(nameof(ProgramingCurrentSeriesChecked));
            }
        }
        #endregion

        #region Zoom Options
        /// <summary>
        /// Passed to the chart by SetAxisLines; InitialProperties starts with voltage zoom on and
        /// current zoom off.
        /// </summary>
        public bool VoltageZoomEnabled
        {
            get => voltageZoomEnabled;
            set
            {
                voltageZoomEnabled = value;
                OnPropertyChanged(nameof(VoltageZoomEnabled));
            }
        }
        public bool CurrentZoomEnabled
        {
            get => currentZoomEnabled;
            set
            {
                currentZoomEnabled = value;
                OnPropertyChanged(nameof(CurrentZoomEnabled));
            }
        }
        /// <summary>
        /// Enables the time-scale choice; the field is volatile because both the calling thread and
        /// the worker thread in ScaleChangedExecute write it.
        /// </summary>
        public bool ScaleEnabled
        {
            get => scaleEnabled;
            set
            {
                scaleEnabled = value;
                OnPropertyChanged(nameof(ScaleEnabled));
            }
        }
        #endregion

        #region time scale
        /// <summary>
        /// Scale flags are checked in the order 100 ms, second, minute, hour, so the first true one
        /// wins; if none is true, GetTimeUnits returns empty and TimePerDevision keeps its last
        /// value.
        /// </summary>
        public bool HundredMilliScaleMode
        {
            get => hundredMilliScaleMode;
            set
            {
                hundredMilliScaleMode = value;
                OnPropertyChanged(nameof(HundredMilliScaleMode));
            }
        }
        public bool SecondScaleMode
        {
            get => secondScaleMode;
            set
            {
                secondScaleMode = value;
                OnPropertyChanged(nameof(SecondScaleMode));
            }
        }
        public bool MinuteScaleMode
        {
            get => minuteScaleMode;
            set
            {
                minuteScaleMode = value;
                OnPropertyChanged(nameof(MinuteScaleMode));
            }
        }
        public bool HourScaleMode
        {
            get => hourScaleMode;
            set
            {
                hourScaleMode = value;
                OnPropertyChanged(nameof(HourScaleMode));
            }
        }
        #endregion

        /// <summary>
        /// Freeze toggle read by ChartFreezeChangedExecute, by the mouse commands and by
        /// Validation.
        /// </summary>
        public bool IsChartFreeze
        {
            get => chartFreeze;
            set
            {
                chartFreeze = value;
                OnPropertyChanged(nameof(IsChartFreeze));
            }
        }
        /// <summary>
        /// Auto zoom and capture are enabled only while the chart is frozen, and both start
        /// disabled.
        /// </summary>
        public bool AutoZoomEnabled
        {
            get => autoZoomEnabled;
            set
            {
                autoZoomEnabled = value;
                OnPropertyChanged(nameof(AutoZoomEnabled));
            }
        }
        public bool CapturingEnabled
        {
            get => capturingEnabled;
            set
            {
                capturingEnabled = value;
                OnPropertyChanged(nameof(CapturingEnabled));
            }
        }
        #endregion
        #endregion

        #region commands
        /// <summary>
        /// Each command is created on the first read of its property and reused after that.
        /// </summary>
        private ICommand setVoltageCommand;
        private ICommand setCurrentCommand;
        private ICommand setPowerCommand;
        private ICommand outputStateChangedCommand;
        private ICommand seriesSelectionChangedCommand;
        private ICommand chartFreezeChangedCommand;
        private ICommand autoZoomCommand;
        private ICommand resetZoomCommand;
        private ICommand captureCommand;
        private ICommand clipboardCommand;
        private ICommand mouseDownCommand;
        private ICommand mouseUpCommand;
        private ICommand scaleChangedCommand;
        private ICommand zoomChangedCommand;
        #endregion

        /// <summary>
        /// Briefly true while ChartFreezeChangedExecute reassigns the inputs on unfreeze; it
        /// inverts the freeze check in Validation.
        /// </summary>
        private bool IsUnderFreezePreview = false;
        /// <summary>
        /// Minimum axis spans; InitialGraph resets both to 0 and then derives them from the rated
        /// values when connected.
        /// </summary>
        private double MinimumCurrentRange = 0.1;
        private double MinimumVoltageRange = 0.1;
        #endregion

        #region Controller

        #region time
        /// <summary>
        /// Both are System.Threading timers, so their callbacks run on thread-pool threads; the
        /// Stop methods halt, dispose and null them.
        /// </summary>
        private Timer SlowRoutineInterval;
        private Timer UpdateChartTimer;
        #endregion
        #endregion

        #region constructor

        /// <summary>
        /// Stores the chart and the sample store and sets the tab title; the rest of the state is
        /// built later by InitializeViewModel.
        /// </summary>
        public ControlViewModel(LineChartViewModel ChartViewModel, IChartRepository chartRepository)
        {
            this.ChartViewModel = ChartViewModel;
            this.chartRepository = chartRepository;
            TabName = Name;
        }
        #endregion

        #region input validation
        /// <summary>
        /// Registered through AddValidationDelegate; returns a warning for the named input, or null
        /// for none. For each input, a frozen chart blocks entry, empty text passes, a number
        /// outside the product range gives a range message, and other text is rejected unless it
        /// matches MaxParameterPrefix or MinParameterPrefix under the conditions noted below.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputVoltage))
            {
                // Fires when IsChartFreeze and IsUnderFreezePreview differ. Normally the preview
                // flag is false, so this fires whenever the chart is frozen. During the unfreeze
                // reassignment both flags are true, so it does not fire.
                if ((IsChartFreeze && !IsUnderFreezePreview) || (!IsChartFreeze && IsUnderFreezePreview))
                {
                    return UserWarnings.ChartIsFreezeForInputMessages;
                }
                if (string.IsNullOrEmpty(InputVoltage))
                {
                    return null;
                }
                // Parsing uses the current culture. A range message appears only when both bounds
                // are known; with empty bounds IsVoltageInAcceptedRange returns false, but the
                // method falls through to null. With bounds 0 and 60, an input of 75 gives
                // VoltageRange followed by "0 ~ 60".
                if (double.TryParse(InputVoltage, out double UserValue))
                {
                    if (!IsVoltageInAcceptedRange(UserValue))
                    {
                        if (!string.IsNullOrEmpty(MinVoltage) && !string.IsNullOrEmpty(MaxVoltage))
                        {
                            return UserWarnings.VoltageRange + MinVoltage + " ~ " + MaxVoltage;
                        }
                    }
                }
                else
                {
                    // The literal MAX and MIN keywords are accepted only with the SCPI language
                    // and on a series other than Genesys. Everywhere else, non-numeric text is
                    // rejected.
                    if ((InputVoltage.ToLower() == MaxParameterPrefix || InputVoltage.ToLower() == MinParameterPrefix) &&
                        Programming.GetLanguage() == ELanguage.SCPI &&
                        Product.GetSeries() != ESeries.Genesys)
                    {
                        return null;
                    }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputCurrent))
            {
                // Same order of checks as the voltage branch, using the current bounds.
                if ((IsChartFreeze && !IsUnderFreezePreview) || (!IsChartFreeze && IsUnderFreezePreview))
                {
                    return UserWarnings.ChartIsFreezeForInputMessages;
                }
                if (string.IsNullOrEmpty(InputCurrent))
                {
                    return null;
                }
                // The current range check reads only MaxCurrent, with 0 as its floor.
                if (double.TryParse(InputCurrent, out double UserValue))
                {
                    if (!IsCurrentInAcceptedRange(UserValue))
                    {
                        if (!string.IsNullOrEmpty(MinCurrent) && !string.IsNullOrEmpty(MaxCurrent))
                        {
                            return UserWarnings.CurrentRange + MinCurrent + " ~ " + MaxCurrent;
                        }
                    }
                }
                else
                {
                    if ((InputCurrent.ToLower() == MaxParameterPrefix || InputCurrent.ToLower() == MinParameterPrefix) &&
                        Programming.GetLanguage() == ELanguage.SCPI &&
                        Product.GetSeries() != ESeries.Genesys)
                    {
                        return null;
                    }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputPower))
            {
                // Same order of checks as the voltage branch, using the power bounds.
                if ((IsChartFreeze && !IsUnderFreezePreview) || (!IsChartFreeze && IsUnderFreezePreview))
                {
                    return UserWarnings.ChartIsFreezeForInputMessages;
                }
                if (string.IsNullOrEmpty(InputPower))
                {
                    return null;
                }
                if (double.TryParse(InputPower, out double UserValue))
                {
                    if (!IsPowerInAcceptedRange(UserValue))
                    {
                        if (!string.IsNullOrEmpty(MinPower) && !string.IsNullOrEmpty(MaxPower))
                        {
                            return UserWarnings.PowerRange + MinPower + " ~ " + MaxPower;
                        }
                    }
                }
                else
                {
                    if ((InputPower.ToLower() == MaxParameterPrefix || InputPower.ToLower() == MinParameterPrefix) &&
                        Programming.GetLanguage() == ELanguage.SCPI &&
                        Product.GetSeries() != ESeries.Genesys)
                    {
                        return null;
                    }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Lazily created and bound to SetVoltageExecute.
        /// </summary>
        public ICommand SetVoltageCommand
        {
            get
            {
                if (setVoltageCommand == null)
                {
                    setVoltageCommand = new RelayCommand(SetVoltageExecute);
                }
                return setVoltageCommand;
            }
        }
        /// <summary>
        /// Sends the typed text without parsing it; the device's reply goes to
        /// IsSetVOLTageAccepted.
        /// </summary>
        private void SetVoltageExecute(object a)
        {
            Programming.SetVOLTage(InputVoltage, GetInteractiveMsgOptin(IsSetVOLTageAccepted));
        }

        #region receiver callbacks
        /// <summary>
        /// After an accepted set reply, queries the programmed voltage back; null, non-set or
        /// rejected replies end here with nothing sent.
        /// </summary>
        private void IsSetVOLTageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var ResSet = Answer as ReceivedSetMessage;
                if (ResSet != null)
                {
                    if (ResSet.IsCommandAccepted())
                    {
                        Programming.QueryVOLTage(GetInteractiveMsgOptin(UpdateProgVoltage));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// True only when both bounds parse and Min &lt;= value &lt;= Max, with both bounds
        /// inclusive; with 0 and 60, 60 passes and 60.01 fails.
        /// </summary>
        private bool IsVoltageInAcceptedRange(double Voltage)
        {
            if (Double.TryParse(MaxVoltage, out double ProductMaxRange))
            {
                if (ProductMaxRange >= Voltage)
                {
                    if (Double.TryParse(MinVoltage, out double ProductMinRange))
                    {
                        if (ProductMinRange <= Voltage)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public ICommand SetCurrentCommand
        {
            get
            {
                if (setCurrentCommand == null)
                {
                    setCurrentCommand = new RelayCommand(SetCurrentExecute);
                }
                return setCurrentCommand;
            }
        }
        /// <summary>
        /// Sends the typed current text without parsing it; the reply goes to IsSetCURRentAccepted.
        /// </summary>
        private void SetCurrentExecute(object a)
        {
            Programming.SetCURRent(InputCurrent, GetInteractiveMsgOptin(IsSetCURRentAccepted));
        }

        #region receiver callbacks
        /// <summary>
        /// After an accepted set reply, queries the programmed current back; other replies are
        /// ignored.
        /// </summary>
        private void IsSetCURRentAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var ResSet = Answer as ReceivedSetMessage;
                if (ResSet != null)
                {
                    if (ResSet.IsCommandAccepted())
                    {
                        Programming.QueryCURRent(GetInteractiveMsgOptin(UpdateProgCurrent));
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// True when MaxCurrent parses and 0 &lt;= value &lt;= MaxCurrent; an unparsable
        /// MaxCurrent, such as an empty one, gives false.
        /// </summary>
        private bool IsCurrentInAcceptedRange(double Value)
        {
            if (Double.TryParse(MaxCurrent, out double CurrentMaxRange))
            {
                if (CurrentMaxRange >= Value)
                {
                    if (0 <= Value)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ICommand SetPowerCommand
        {
            get
            {
                if (setPowerCommand == null)
                {
                    setPowerCommand = new RelayCommand(SetPowerExecute);
                }
                return setPowerCommand;
            }
        }
        /// <summary>
        /// Sends the typed power text without parsing it; the reply goes to IsSetPOWerAccepted.
        /// </summary>
        private void SetPowerExecute(object a)
        {
            Programming.SetPOWer(InputPower, GetInteractiveMsgOptin(IsSetPOWerAccepted));
        }

        #region receiver callbacks
        /// <summary>
        /// After an accepted power set, queries measured power, which UpdateMeasuredPower writes to
        /// the readout.
        /// </summary>
        private void IsSetPOWerAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var ResSet = Answer as ReceivedSetMessage;
                if (ResSet != null)
                {
                    if (ResSet.IsCommandAccepted())
                    {
                        Programming.QueryMEASurePOWer(GetInteractiveMsgOptin(UpdateMeasuredPower));
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// True when MaxPower parses and 0 &lt;= value &lt;= MaxPower, otherwise false.
        /// </summary>
        private bool IsPowerInAcceptedRange(double Value)
        {
            if (Double.TryParse(MaxPower, out double PowerMaxRange))
            {
                if (PowerMaxRange >= Value)
                {
                    if (0 <= Value)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ICommand OutputStateChangedCommand
        {
            get
            {
                if (outputStateChangedCommand == null)
                {
                    outputStateChangedCommand = new RelayCommand(OutputStateChangedExecute);
                }
                return outputStateChangedCommand;
            }
        }
        /// <summary>
        /// Disables the toggle and marks a change as pending before sending, so background polls
        /// stop writing Output. It requests the opposite of the current Output: with Output false
        /// it sends On. The reply goes to IsSetOUTPutAccepted.
        /// </summary>
        private void OutputStateChangedExecute(object a)
        {
            OutputEnable = false;
            IsChangeOutputStateCommandSent = true;
            MessageOptions MessageConfiguration = GetInteractiveMsgOptin(IsSetOUTPutAccepted);
            if (!Output)
            {
                Programming.SetOUTPut(On, MessageConfiguration);
            }
            else
            {
                Programming.SetOUTPut(Off, MessageConfiguration);
            }
        }

        #region receiver callbacks
        /// <summary>
        /// On acceptance, stamps DateTimeFromUI so that older background polls are ignored, then
        /// queries output and mode; the toggle is released in UpdateOutputStateCallbackFromUI. On
        /// rejection it is released here. A null or non-set reply leaves the toggle disabled and
        /// the pending flag set.
        /// </summary>
        private void IsSetOUTPutAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var ResSet = Answer as ReceivedSetMessage;
                if (ResSet != null)
                {
                    if (ResSet.IsCommandAccepted())
                    {
                        this.DateTimeFromUI = DateTime.Now;
                        Programming.QueryOUTPut(GetInteractiveMsgOptin(UpdateOutputStateCallbackFromUI));
                        Programming.QueryOUTPutMODE(GetInteractiveMsgOptin(UpdateOutputMode));
                    }
                    else
                    {
                        this.OutputEnable = true;
                        IsChangeOutputStateCommandSent = false;
                    }
                }
            }
        }

        #endregion

        public ICommand SeriesSelectionChangedCommand
        {
            get
            {
                if (seriesSelectionChangedCommand == null)
                {
                    seriesSelectionChangedCommand = new RelayCommand(SeriesSelectionChangedExecute);
                }
                return seriesSelectionChangedCommand;
            }
        }
        /// <summary>
        /// Applies the four checked flags to the chart, then replaces the redraw timer with one at
        /// the interval for the current scale.
        /// </summary>
        private void SeriesSelectionChangedExecute(object a)
        {
            ChartViewModel.SeriesSelectionVisibility(MeasuredVoltageSeriesChecked, MeasuredCurrentSeriesChecked,
                                                                                    ProgramingVoltageSeriesChecked, ProgramingCurrentSeriesChecked);
            StopUpdateChart();
            int RefreshIntervalTime = CalculatTimerInterval();
            StartUpdateChart(RefreshIntervalTime);
        }

        public ICommand ChartFreezeChangedCommand
        {
            get
            {
                if (chartFreezeChangedCommand == null)
                {
                    chartFreezeChangedCommand = new RelayCommand(ChartFreezeChangedExecute);
                }
                return chartFreezeChangedCommand;
            }
        }
        /// <summary>
        /// If IsChartFreeze reads false here, redraws stop, the scale is locked, and zoom and
        /// capture are enabled; otherwise the reverse happens and the three inputs are validated
        /// again.
        /// </summary>
        private void ChartFreezeChangedExecute(object a)
        {
            if (!IsChartFreeze)
            {
                ChartViewModel.SatckTrackerState(true);
                CanUpdate = false;
                ScaleEnabled = false;
                AutoZoomEnabled = true;
                CapturingEnabled = true;
            }
            else
            {
                ChartViewModel.SatckTrackerState(false);
                ScaleChangedExecute(null);
                CanUpdate = true;
                ScaleEnabled = true;
                AutoZoomEnabled = false;
                CapturingEnabled = false;
                // Reassigning each input to itself raises its change notification, so validation
                // driven by that notification runs again; with IsUnderFreezePreview true, the
                // freeze check passes even though IsChartFreeze is still true.
                IsUnderFreezePreview = true;
                string s = InputPower;
                InputPower = s;
                s = InputVoltage;
                InputVoltage = s;
                s = InputCurrent;
                InputCurrent = s;
                IsUnderFreezePreview = false;
            }
        }

        public ICommand AutoZoomCommand
        {
            get
            {
                if (autoZoomCommand == null)
                {
                    autoZoomCommand = new RelayCommand(AutoZoomExecute);
                }
                return autoZoomCommand;
            }
        }
        /// <summary>
        /// Forwards to the chart's own auto zoom.
        /// </summary>
        private void AutoZoomExecute(object a)
        {
            ChartViewModel.AutoZoom();
        }

        public ICommand ResetZoomCommand
        {
            get
            {
                if (resetZoomCommand == null)
                {
                    resetZoomCommand = new RelayCommand(ResetZoomExecute);
                }
                return resetZoomCommand;
            }
        }
        /// <summary>
        /// Forwards to the chart's own zoom reset.
        /// </summary>
        private void ResetZoomExecute(object a)
        {
            ChartViewModel.ResetZoom();
        }

        public ICommand CaptureCommand
        {
            get
            {
                if (captureCommand == null)
                {
                    captureCommand = new RelayCommand(CaptureExecute);
                }
                return captureCommand;
            }
        }
        /// <summary>
        /// Renders the chart to a bitmap before the dialog opens, then writes it to the chosen
        /// file, replacing any existing one. Cancelling or an empty name writes nothing. Any
        /// exception from rendering, the dialog or writing shows the save error.
        /// </summary>
        private void CaptureExecute(object a)
        {
            try
            {
                BitmapSource bmp = CrerateBmpObject();
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    Filter = "BMP Images (*.BMP)|*.BMP",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Title = "Save an bitmap File"
                };
                var selectedPath=saveFileDialog.ShowDialog();
                if (selectedPath == true)
                {
                    if (saveFileDialog.FileName != string.Empty)
                    {
                        using (FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create))
                        {
                            BitmapEncoder enc = new System.Windows.Media.Imaging.PngBitmapEncoder();
                            enc.Frames.Add(BitmapFrame.Create(bmp));
                            enc.Save(fs);
                        }
                    }
                }
            }
            catch 
            {
                NotifyErrorMessage(UserDialogMessages.SaveFileField);
            }
        }

        public ICommand ClipboardCommand
        {
            get
            {
                if (clipboardCommand == null)
                {
                    clipboardCommand = new RelayCommand(ClipboardExecute);
                }
                return clipboardCommand;
            }
        }
        /// <summary>
        /// Renders the chart and puts the image on the clipboard; any exception shows the clipboard
        /// error.
        /// </summary>
        private void ClipboardExecute(object a)
        {
            try
            {
                BitmapSource bmp =  CrerateBmpObject();
                System.Windows.Clipboard.SetImage(bmp);
            }
            catch 
            {
                NotifyErrorMessage(UserDialogMessages.ClipboardField);
            }
        }

        public ICommand MouseDownCommand
        {
            get
            {
                if (mouseDownCommand == null)
                {
                    mouseDownCommand = new RelayCommand(MouseDownExecute);
                }
                return mouseDownCommand;
            }
        }
        /// <summary>
        /// Pauses redraws while a mouse button is held on the chart, and MouseUpExecute resumes
        /// them. Both do nothing while the chart is frozen, so releasing the mouse cannot restart
        /// redraws of a frozen chart.
        /// </summary>
        private void MouseDownExecute(object a)
        {
            if (!IsChartFreeze)
            {
                CanUpdate = false;
            }
        }

        public ICommand MouseUpCommand
        {
            get
            {
                if (mouseUpCommand == null)
                {
                    mouseUpCommand = new RelayCommand(MouseUpExecute);
                }
                return mouseUpCommand;
            }
        }

        private void MouseUpExecute(object a)
        {
            if (!IsChartFreeze)
            {
                CanUpdate = true;
            }
        }

        public ICommand ScaleChangedCommand
        {
            get
            {
                if (scaleChangedCommand == null)
                {
                    scaleChangedCommand = new RelayCommand(ScaleChangedExecute);
                }
                return scaleChangedCommand;
            }
        }

        /// <summary>
        /// The mutex makes the read and clear of ScaleEnabled atomic across calls to this method.
        /// Only a call that finds it true starts the worker; later calls find it false until the
        /// worker sets it back, so one scale change runs at a time. TimeScaleMutex is null until
        /// InitialMembers runs.
        /// </summary>
        private void ScaleChangedExecute(object a)
        {

            TimeScaleMutex.WaitOne();
            bool OldState = ScaleEnabled;
            ScaleEnabled = false;
            if (OldState)
            {
                // The worker stops redraws and maps the chosen scale to ms per division, for
                // example MinuteScaleMode to 60000. It pushes that value and the axis labels to
                // the chart, re-enables the scale choice, and restarts redraws, for example every
                // 2000 ms for minutes.
                var BackGroundThread = new Thread(() =>
                {
                    StopUpdateChart();
                    if (HundredMilliScaleMode)
                        TimePerDevision = HundredMillePerDevison;
                    else if (SecondScaleMode)
                        TimePerDevision = SeconedPerDevison;
                    else if (MinuteScaleMode)
                        TimePerDevision = MinutePerDevison;
                    else if (HourScaleMode)
                        TimePerDevision = HourPerDevison;
                    UpdateTimePerDivision(TimePerDevision);
                    SetAxisLines();
                    ScaleEnabled = true;
                    int RefreshIntervalTime = CalculatTimerInterval();
                    StartUpdateChart(RefreshIntervalTime);
                });
                BackGroundThread.Start();
            }
            TimeScaleMutex.ReleaseMutex();
        }

        public ICommand ZoomChangedCommand
        {
            get
            {
                if (zoomChangedCommand == null)
                {
                    zoomChangedCommand = new RelayCommand(ZoomChangedExecute);
                }
                return zoomChangedCommand;
            }
        }

        /// <summary>
        /// Sends the axes again so that changed zoom flags take effect.
        /// </summary>
        private void ZoomChangedExecute(object a)
        {
            SetAxisLines();
        }
        #endregion

        #region graph methods
        /// <summary>
        /// These helpers forward single values to the chart or to the sample store.
        /// </summary>
        private void UpdateTimePerDivision(int TimePerDevision)
        {
            ChartViewModel.UpdateTimePerDivision(TimePerDevision);
        }
        private void UpdateMeasuredVoltageLines(double MeasuredVoltage)
        {
            chartRepository.AddMeasuredVoltageValue(MeasuredVoltage);
        }
        private void UpdateProgVoltageLines(double ProgVoltage)
        {
            chartRepository.AddProgrammedVoltageValue(ProgVoltage);
        }
        private void UpdateProgCurrentLines(double ProgCurrent)
        {
            chartRepository.AddProgrammedCurrentValue(ProgCurrent);
        }
        private void UpdateMeasuredCurrentLines(double MeasuredCurrent)
        {
            chartRepository.AddMeasuredCurrentValue(MeasuredCurrent);
        }
        /// <summary>
        /// Runs on the redraw timer's thread; skipped while CanUpdate is false, and otherwise
        /// passes the current TimePerDevision.
        /// </summary>
        private void UpdateChart()
        {
            if (CanUpdate)
            {
                ChartViewModel.UpdateChart(TimePerDevision);
            }
        }

        private BitmapSource CrerateBmpObject()
        {
            return ChartViewModel.CrerateBmpObject();
        }
        #endregion

        #region Initializer Methods
        /// <summary>
        /// Order matters: InitialMembers creates the mutex, clears the ranges and sets
        /// TimePerDevision to 100 before InitialGraph sends it to the chart. Ranges are filled
        /// afterwards, and only when connected; a product maximum voltage of "60" gives MaxVoltage
        /// "60" and MinVoltage "0".
        /// </summary>
        private void InitialClass(bool ConnectionState)
        {
            InitialMembers();
            InitialProperties(ConnectionState);
            InitialGraph(ConnectionState);
            InitialInputs();
            if (ConnectionState)
            {
                MaxVoltage = Product.GetMaxVoltage();
                MinVoltage = 0.ToString();
                MaxCurrent = Product.GetMaxCurrent();
                MinCurrent = 0.ToString();
                MaxPower = Product.GetMaxPower();
                MinPower = 0.ToString();
                CPVisibility = Visibility.Collapsed;
                // The constant-power mode indicator is shown only for GenesysPlusDC series.
                if (Product.GetSeries() == ESeries.GenesysPlusDC)
                    CPVisibility = Visibility.Visible;
            }
            else
            {
                // When not connected, IsActivated is cleared so the query loops stop after their
                // next answer.
                this.IsActivated = false;
                CPVisibility = Visibility.Collapsed;
            }
            // The chart is initialized last, after all flags and levels are in place.
            ChartViewModel.InitializeGraph(ConnectionState);
        }
        /// <summary>
        /// Sends the time unit label, ten divisions, the zoom flags, the minimum spans and the
        /// upper levels to the chart in one call.
        /// </summary>
        private void SetAxisLines()
        {
            ChartViewModel.ChangedAxes(GetTimeUnits(),NumberOfDevisions, VoltageZoomEnabled, CurrentZoomEnabled,
                                            MinimumVoltageRange, MinimumCurrentRange, HighLevelVoltageGraph, HighLevelCurrentGraph);
        }
        /// <summary>
        /// The first true scale flag picks the label; if none is true, the label is empty.
        /// </summary>
        private string GetTimeUnits()
        {
            if (HundredMilliScaleMode)
            {
                return m100TimeUnit;
            }
            else if (SecondScaleMode)
            {
                return SecondTimeUnit;
            }
            else if (MinuteScaleMode)
            {
                return MinuteTimeUnit;
            }
            else if (HourScaleMode)
            {
                return HourTimeUnit;
            }
            return String.Empty;
        }
        /// <summary>
        /// Resets upper levels to NaN and spans to 0, then derives them when connected. The levels
        /// are 1.1 times the maximum voltage and the rated current, so a rated current of 20 gives
        /// about 22. Maximum voltage is parsed with the current culture and the rated values with
        /// the invariant culture. Series are first unchecked and then set to the connection state.
        /// </summary>
        private void InitialGraph(bool ConnectionState)
        {
            HighLevelVoltageGraph = Double.NaN;
            HighLevelCurrentGraph = Double.NaN;
            MeasuredVoltageSeriesChecked = false;
            ProgramingVoltageSeriesChecked = false;
            MeasuredCurrentSeriesChecked = false;
            ProgramingCurrentSeriesChecked = false;
            MinimumCurrentRange = 0;
            MinimumVoltageRange = 0;
            if (ConnectionState)
            {
                if (Double.TryParse(Product?.GetMaxVoltage(), out double HighLevelVoltage))
                {
                    HighLevelVoltageGraph = HighLevelVoltage * GraphEdgeMargin;
                }

                if (Double.TryParse(Product?.GetRatedCurrent(), NumberStyles.Float, CultureInfo.InvariantCulture, out double HighLevelCurrent))
                {
                    HighLevelCurrentGraph = HighLevelCurrent * GraphEdgeMargin;
                    MinimumCurrentRange = ResolveMinimumRange(HighLevelCurrent, Product?.GetSeries() == ESeries.ZPlus);
                }

                if (Double.TryParse(Product?.GetRatedVoltage(), NumberStyles.Float, CultureInfo.InvariantCulture, out double HighLevelVoltageRange))
                {
                    MinimumVoltageRange = ResolveMinimumRange(HighLevelVoltageRange, Product?.GetSeries() == ESeries.ZPlus);
                }

                // The time scale and axes are sent to the chart only when connected.
                UpdateTimePerDivision(TimePerDevision);
                SetAxisLines();
            }
            MeasuredVoltageSeriesChecked = ConnectionState;
            ProgramingVoltageSeriesChecked = ConnectionState;
            MeasuredCurrentSeriesChecked = ConnectionState;
            ProgramingCurrentSeriesChecked = ConnectionState;
            IsProgramingCurrentSeriesEnabled = ConnectionState;
            IsMeasuredCurrentSeriesEnabled = ConnectionState;
            IsMeasuredVoltageSeriesEnabled = ConnectionState;
            IsProgramingVoltageSeriesEnabled = ConnectionState;
        }
        /// <summary>
        /// Picks the smallest axis span from the rated value: 0.01 below 100, 0.1 from 100 up to
        /// below 1000, and 1 above 1000, then divided by 10 on ZPlus. For example, 150 on ZPlus
        /// gives 0.1 / 10 = 0.01.
        /// </summary>
        private double ResolveMinimumRange(double RatedValue, bool IsZPlus)
        {
            double Range = 0.01;
            if (RatedValue >= 1 && RatedValue < 10 )
            {
                Range = 0.01;
            }
            else if (RatedValue >= 10 && RatedValue < 100)
            {
                Range = 0.01;
            }
            else if (RatedValue >= 100 && RatedValue < 1000)
            {
                Range = 0.1;
            }
            else if (RatedValue > 1000)
            {
                Range = 1;
            }
            if (IsZPlus)
            {
                Range /= 10;
            }
            return Range;
        }
        /// <summary>
        /// Sets the toggle, the scale choice and Output to the connection state, clears all modes
        /// and selects the 100 ms scale; the modes stay false until the first mode answer.
        /// </summary>
        private void InitialProperties(bool state)
        {
            OutputEnable = state;
            ScaleEnabled = state;
            Output = state;
            OutputOFFMode = false;
            OutputCCMode = false;
            OutputCVMode = false;
            OutputCPMode = false;
            HundredMilliScaleMode = true;
            SecondScaleMode = false;
            MinuteScaleMode = false;
            HourScaleMode = false;
            VoltageZoomEnabled = true;
            CurrentZoomEnabled = false;
            AutoZoomEnabled = false;
            CapturingEnabled = false;
        }
        /// <summary>
        /// Allows the first status batch, clears any pending toggle, blanks the ranges so
        /// Validation gives no range message, sets the 100 ms value, enables redraws and creates a
        /// new mutex on every call.
        /// </summary>
        private void InitialMembers()
        {
            IsMessagesReceived = true;
            IsChangeOutputStateCommandSent = false;
            MaxVoltage = string.Empty;
            MinVoltage = string.Empty;
            MaxCurrent = string.Empty;
            MinCurrent = string.Empty;
            MaxPower = string.Empty;
            MinPower = string.Empty;
            TimePerDevision = HundredMillePerDevison;
            CanUpdate = true;
            TimeScaleMutex = new Mutex();
        }

        /// <summary>
        /// Clears the voltage and current inputs and their readouts.
        /// </summary>
        private void InitialInputs()
        {
            InputVoltage = string.Empty;
            InputCurrent = string.Empty;
            MeasuredVoltage = string.Empty;
            MeasuredCurrent = string.Empty;
        }
        #endregion

        #region Controlling Methods
        /// <summary>
        /// Hour scale gives 3000 ms, minute scale 2000 ms, and any other scale 50 ms.
        /// </summary>
        private int CalculatTimerInterval()
        {
            int RefreshIntervalTime;
            if (HourScaleMode)
            {
                RefreshIntervalTime = LowChartRefreshInterval;
            }
            else if (MinuteScaleMode)
            {
                RefreshIntervalTime = MediumChartRefreshInterval;
            }
            else
            {
                RefreshIntervalTime = HighChartRefreshInterval;
            }
            return RefreshIntervalTime;
        }
        /// <summary>
        /// Change(-1, -1) uses Timeout.Infinite to stop further callbacks before the timer is
        /// disposed; the method does nothing when the timer is already stopped.
        /// </summary>
        private void StopSyncData()
        {
            if (SlowRoutineInterval != null)
            {
                SlowRoutineInterval.Change(-1, -1);
                SlowRoutineInterval.Dispose();
                SlowRoutineInterval = null;
            }
        }

        /// <summary>
        /// Creates a timer that fires at once and then every 2000 ms.
        /// </summary>
        private void StartSyncData()
        {
            SlowRoutineInterval = new Timer(OnElapsedSlowRoutineInterval, null, TimerDelay, SlowTimerRoutineInterval);
        }
        /// <summary>
        /// Runs on a thread-pool thread. It sends a status batch only once the previous batch has
        /// been answered through UpdateOutputMode, and otherwise skips the tick so requests do not
        /// pile up. DateTimeFromBackground is stamped before sending so UpdateOutputState can
        /// compare it with the last UI change.
        /// </summary>
        private void OnElapsedSlowRoutineInterval(object Object)
        {
            if (IsMessagesReceived)
            {
                IsMessagesReceived = false;
                this.DateTimeFromBackground = DateTime.Now;
                // Measured power is queried only on GenesysPlusDC series, the only series that shows the
                // power fields.
                if (Product.GetSeries() == ESeries.GenesysPlusDC)
                {
                    Programming.QueryMEASurePOWer(GetNonInteractiveMsgOptin(UpdateMeasuredPower));
                }

                Programming.QueryOUTPut(GetNonInteractiveMsgOptin(UpdateOutputState));

                Programming.QueryOUTPutMODE(GetNonInteractiveMsgOptin(UpdateOutputMode));
            }
        }

        /// <summary>
        /// Stops and disposes the redraw timer, and does nothing when it is already stopped.
        /// </summary>
        private void StopUpdateChart()
        {
            if (UpdateChartTimer != null)
            {
                UpdateChartTimer.Change(-1, -1);
                UpdateChartTimer.Dispose();
                UpdateChartTimer = null;
            }
        }
        /// <summary>
        /// Creates a redraw timer that fires at once and then every IntervalTime ms.
        /// </summary>
        private void StartUpdateChart(int IntervalTime)
        {
            UpdateChartTimer = new Timer(UpdateChartCallback, null, TimerDelay, IntervalTime);
        }
        private void UpdateChartCallback(Object state)
        {
            UpdateChart();
        }
        #endregion

        #region synching with background

        /// <summary>
        /// Handles each answer on a new thread: appends the parsed programmed voltage to the store
        /// and, while IsActivated, sends the same query with itself as callback, keeping one
        /// request outstanding for this value. An empty or unparsable answer is skipped but still
        /// sends the next query.
        /// </summary>
        private void UpdateRealTimeProgVoltage(IReceivedMessage Answer)
        {
            var UpdateRealTimeProgVoltageCallback = new Thread(() =>
            {
                var ResQuery = Answer as ReceivedQueryMessage;
                if (ResQuery != null)
                {
                    string sAnswer = ResQuery.GetAnswer();
                    if (!string.IsNullOrEmpty(sAnswer))
                    {
                        if (double.TryParse(sAnswer, out double fAnswer))
                        {
                            UpdateProgVoltageLines(fAnswer);
                        }
                    }
                }
                if (IsActivated)
                {
                    Programming.QueryVOLTage(GetNonInteractiveMsgOptin(UpdateRealTimeProgVoltage));
                }
            });
            UpdateRealTimeProgVoltageCallback.Start();
        }

        private void UpdateProgVoltage(IReceivedMessage Answer)
        {
            var ResQuery = Answer as ReceivedQueryMessage;
            if (ResQuery != null)
            {
                string sAnswer = ResQuery.GetAnswer();
                if (!string.IsNullOrEmpty(sAnswer))
                {
                    if (double.TryParse(sAnswer, out double fAnswer))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same loop for measured voltage; the readout shows the raw answer text, and the chart
        /// gets the parsed number.
        /// </summary>
        private void UpdateRealTimeMeasuredVoltage(IReceivedMessage Answer)
        {
            var UpdateRealTimeMeasuredVoltageCallback = new Thread(() =>
            {
                var ResQuery = Answer as ReceivedQueryMessage;
                if (ResQuery != null)
                {
                    string sAnswer = ResQuery.GetAnswer();
                    if (!string.IsNullOrEmpty(sAnswer))
                    {
                        if (double.TryParse(sAnswer, out double fAnswer))
                        {
                            MeasuredVoltage = sAnswer.ToString();
                            UpdateMeasuredVoltageLines(fAnswer);
                        }
                    }
                }
                if (IsActivated)
                {
                    Programming.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(UpdateRealTimeMeasuredVoltage));
                }
            });
            UpdateRealTimeMeasuredVoltageCallback.Start();
        }
        /// <summary>
        /// Same loop for programmed current, feeding the chart only.
        /// </summary>
        private void UpdateRealTimeProgCurrent(IReceivedMessage Answer)
        {
            var UpdateRealTimeProgCurrentCallback = new Thread(() =>
            {
                var ResQuery = Answer as ReceivedQueryMessage;
                if (ResQuery != null)
                {
                    string sAnswer = ResQuery.GetAnswer();
                    if (!string.IsNullOrEmpty(sAnswer))
                    {
                        if (double.TryParse(sAnswer, out double fAnswer))
                        {
                            UpdateProgCurrentLines(fAnswer);
                        }
                    }
                }
                if (IsActivated)
                {
                    Programming.QueryCURRent(GetNonInteractiveMsgOptin(UpdateRealTimeProgCurrent));
                }
            });
            UpdateRealTimeProgCurrentCallback.Start();
        }

        /// <summary>
        /// Same loop for measured current; the readout shows the raw answer, and the chart gets the
        /// parsed number.
        /// </summary>
        private void UpdateRealTimeMeasuredCurrent(IReceivedMessage Answer)
        {
            var UpdateRealTimeMeasuredCurrentCallback = new Thread(() =>
            {
                var ResQuery = Answer as ReceivedQueryMessage;
                if (ResQuery != null)
                {
                    string sAnswer = ResQuery.GetAnswer();
                    if (!string.IsNullOrEmpty(sAnswer))
                    {
                        if (double.TryParse(sAnswer, out double fAnswer))
                        {
                            MeasuredCurrent = sAnswer.ToString();
                            UpdateMeasuredCurrentLines(fAnswer);
                        }
                    }
                }
                if (IsActivated)
                {
                    Programming.QueryMEASureCURRent(GetNonInteractiveMsgOptin(UpdateRealTimeMeasuredCurrent));
                }
            });
            UpdateRealTimeMeasuredCurrentCallback.Start();
        }

        private void UpdateProgCurrent(IReceivedMessage Answer)
        {
            var ResQuery = Answer as ReceivedQueryMessage;
            if (ResQuery != null)
            {
                string sAnswer = ResQuery.GetAnswer();
                if (!string.IsNullOrEmpty(sAnswer))
                {
                    if (double.TryParse(sAnswer, out double fAnswer))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Chained form of the four loops: splits the answer on ';' and reads parts 0 to 3 as
        /// measured voltage, programmed voltage, measured current and programmed current, in the
        /// order the messages are built. With "12.5;12;1.2;2", the readouts show 12.5 and 1.2. An
        /// answer with fewer than four parts throws when indexed; the catch drops the rest and
        /// keeps parts already applied. While active, the chain is sent again whatever the answer
        /// was.
        /// </summary>
        private void UpdateMultiCommands(IReceivedMessage Answer)
        {
            var ResQuery = Answer as ReceivedQueryMessage;
            if (ResQuery != null)
            {
                try
                {

                    string sAnswer = ResQuery.GetAnswer();
                    if (!string.IsNullOrEmpty(sAnswer))
                    {
                        string[] Subanswers = sAnswer.Split(';');
                        if (double.TryParse(Subanswers[0], out double harvVoltage))
                        {
                            // The readout shows the number reformatted in the current culture, so
                            // "12.50" appears as "12.5".
                            this.MeasuredVoltage = harvVoltage.ToString();
                            this.UpdateMeasuredVoltageLines(harvVoltage);
                        }
                        if (double.TryParse(Subanswers[1], out double harvProgVoltage))
                        {
                            this.UpdateProgVoltageLines(harvProgVoltage);
                        }
                        if (double.TryParse(Subanswers[2], out double harvCurrent))
                        {
                            this.MeasuredCurrent = harvCurrent.ToString();
                            this.UpdateMeasuredCurrentLines(harvCurrent);
                        }
                        if (double.TryParse(Subanswers[3], out double harvProgCurrent))
                        {
                            this.UpdateProgCurrentLines(harvProgCurrent);
                        }
                    }
                }
                catch { }
            }

            if (IsActivated)
            {
                MessageOptions MessageConfiguration = GetNonInteractiveMsgOptin(UpdateMultiCommands);
                List<ISendMessage> Messagess = new List<ISendMessage>
                    {
                        Programming.GetQueryMEASureVOLTageMessage(MessageConfiguration),
                        Programming.GetQueryVOLTageMessage(MessageConfiguration),
                        Programming.GetQueryMEASureCURRentMessage(MessageConfiguration),
                        Programming.GetQueryCURRentMessage(MessageConfiguration)
                    };
                Programming.SendChainingMessage(Messagess, MessageConfiguration);
            }
        }
        /// <summary>
        /// Shows the raw answer as MeasuredPower only when it parses as a number; power has no
        /// chart series.
        /// </summary>
        private void UpdateMeasuredPower(IReceivedMessage Answer)
        {
            var ResQuery = Answer as ReceivedQueryMessage;
            if (ResQuery != null)
            {
                string sAnswer = ResQuery.GetAnswer();
                if (!string.IsNullOrEmpty(sAnswer))
                {
                    if (double.TryParse(sAnswer, out double fAnswer))
                    {
                        MeasuredPower = sAnswer;
                    }
                }
            }
        }
        /// <summary>
        /// Reply to a background poll. It is applied only when no UI toggle is pending and the poll
        /// started after the last accepted UI change; a poll stamped at 1 s is ignored against a UI
        /// change at 2 s. Answers other than On, Off, "1" or "0" leave Output unchanged.
        /// </summary>
        private void UpdateOutputState(IReceivedMessage Answer)
        {
            if (!IsChangeOutputStateCommandSent)
            {
                if (DateTimeFromBackground > DateTimeFromUI)
                {
                    var ResQuery = Answer as ReceivedQueryMessage;
                    if (ResQuery != null)
                    {
                        if (ResQuery.IsCommandAccepted())
                        {
                            string sAnswer = ResQuery.GetAnswer();
                            switch (sAnswer?.ToLower())
                            {
                                case On:
                                case "1":
                                    Output = true;
                                    break;
                                case Off:
                                case "0":
                                    {
                                        Output = false;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reply to the query sent after an accepted UI toggle. It applies the state without any
        /// timestamp check, then re-enables the toggle and clears the pending flag, even for a null
        /// or rejected reply, which ends the toggle sequence.
        /// </summary>
        private void UpdateOutputStateCallbackFromUI(IReceivedMessage Answer)
        {
            var ResQuery = Answer as ReceivedQueryMessage;
            if (ResQuery != null)
            {
                if (ResQuery.IsCommandAccepted())
                {
                    string sAnswer = ResQuery.GetAnswer();
                    switch (sAnswer?.ToLower())
                    {
                        case On:
                        case "1":
                            {
                                Output = true;
                                break;
                            }
                        case Off:
                        case "0":
                            {
                                Output = false;
                                break;
                            }
                    }
                }
            }
            this.OutputEnable = true;
            IsChangeOutputStateCommandSent = false;
        }
        /// <summary>
        /// Maps "off", "cv", "cc" and "cp", in any case, to the exclusive mode flags; other answers
        /// change nothing. It always sets IsMessagesReceived, even for a null reply, which lets the
        /// next status batch go out.
        /// </summary>
        private void UpdateOutputMode(IReceivedMessage Answer)
        {
            var ResQuery = Answer as ReceivedQueryMessage;
            if (ResQuery != null)
            {
                string sAnswer = ResQuery.GetAnswer();
                switch (sAnswer?.ToLower())
                {
                    case OutputOFFModeByTxt:
                        {
                            OutputOFFMode = true;
                            break;
                        }
                    case OutputCVModeByTxt:
                        {
                            OutputCVMode = true;
                            break;
                        }
                    case OutputCCModeByTxt:
                        {
                            OutputCCMode = true;
                            break;
                        }
                    case OutputCPModeByTxt:
                        {
                            OutputCPMode = true;
                            break;
                        }
                }
            }
            IsMessagesReceived = true;
        }
        #endregion

        #region Abstract Methods
        /// <summary>
        /// On disconnect, stops the status and redraw timers through
        /// SynchronizationWithQueries(false); a connect goes only to the base.
        /// </summary>
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            if (!e.IsConnected)
            {
                SynchronizationWithQueries(false);
            }
        }
        #endregion
        #region overridden virtual functions
        /// <summary>
        /// Runs the base first, then builds all state as connected, shows the power fields only for
        /// GenesysPlusDC and registers Validation.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            InitialClass(true);
            if (ControlViewModel.Product.GetSeries() == ESeries.GenesysPlusDC)
            {
                PowerVisibility = Visibility.Visible;
            }
            else
            {
                PowerVisibility = Visibility.Collapsed;
            }
            AddValidationDelegate(Validation);
        }
        /// <summary>
        /// IsActivated is stored before queries start, because the loops read it after each answer;
        /// the store is cleared on both activation and deactivation, so a re-shown tab starts with
        /// an empty chart.
        /// </summary>
        public override async Task OnActivatedChanged(object sender, VirtualControlPanel.CrossPlatform.Events.TabStateEvent e)
        {
            base.OnActivatedChanged(sender, e);
            IsActivated = e.IsActive;
            SynchronizationWithQueries(e.IsActive);
            chartRepository.ClearAll();
        }

        /// <summary>
        /// Activation starts the status timer, the redraw timer at the scale's interval and the
        /// sample queries. Deactivation stops only the two timers; the query loops stop when they
        /// next find IsActivated false.
        /// </summary>
        private void SynchronizationWithQueries(bool ActivatedState)
        {
            if (ActivatedState)
            {
                StartSyncData();
                int RefreshIntervalTime = CalculatTimerInterval();
                this.StartUpdateChart(RefreshIntervalTime);
                // One chained request replaces four separate loops, used only on GenesysPlusDC series when
                // the protocol supports chaining.
                if (ControlViewModel.Product.GetSeries() == ESeries.GenesysPlusDC && Programming.IsProtocolSupportChaining())
                {
                    // On GenesysPlusDC with a protocol that supports chaining, one chained request
                    // for the four values replaces the four separate loops, and
                    // UpdateMultiCommands sends it again after each answer.
                    MessageOptions MessageConfiguration = GetNonInteractiveMsgOptin(UpdateMultiCommands);
                    List<ISendMessage> Messagess = new List<ISendMessage>
                    {
                        Programming.GetQueryMEASureVOLTageMessage(MessageConfiguration),
                        Programming.GetQueryVOLTageMessage(MessageConfiguration),
                        Programming.GetQueryMEASureCURRentMessage(MessageConfiguration),
                        Programming.GetQueryCURRentMessage(MessageConfiguration)
                    };
                    Programming.SendChainingMessage(Messagess, MessageConfiguration);
                }
                else
                {
                    // Each loop is started here once, and its callback sends it again.
                    Programming.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(UpdateRealTimeMeasuredVoltage));
                    Programming.QueryVOLTage(GetNonInteractiveMsgOptin(UpdateRealTimeProgVoltage));
                    Programming.QueryMEASureCURRent(GetNonInteractiveMsgOptin(UpdateRealTimeMeasuredCurrent));
                    Programming.QueryCURRent(GetNonInteractiveMsgOptin(UpdateRealTimeProgCurrent));
                }
            }
            else
            {
                
                StopSyncData();
                StopUpdateChart();
            }
        }
    }
    #endregion
}
