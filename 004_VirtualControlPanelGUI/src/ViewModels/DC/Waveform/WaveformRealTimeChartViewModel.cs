/*
 * Plots a DC supply's measured and programmed voltage and current against time in an OxyPlot
 * chart. StartMonitor sends a first round of device queries, either as one chained four-part query
 * or as four separate queries. Each answer handler stores the parsed value in the chart repository
 * and re-sends its query while monitoring is active and its generation is current. A 200 ms
 * thread-pool timer separately reads the repository lists under its access guard and redraws the
 * visible series with time scaled to divisions. StopMonitor halts the timer, lets the query loops
 * end on their next answer and clears stored data.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using System.Threading.Tasks;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.GUI.Views.DC.ChartSelection;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Input;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.ChartSelection;

namespace VirtualControlPanel.GUI.ViewModels.DC.Waveform
{
    /// <summary>
    /// Series are found by their titles, and axes by the keys the series name in XAxisKey and
    /// YAxisKey. The title and key constants must therefore stay in step across
    /// InitializePlotModel, ChangedAxes, UpdateChart and SeriesSelectionVisibility.
    /// </summary>
    internal class WaveformRealTimeChartViewModel : BaseChartViewModel
    {

        #region Properties
        private readonly IChartRepository chartRepository;
        /// <summary>
        /// Smallest span the voltage or current axis may be zoomed to, in axis units. ChangedAxes
        /// applies it to those two axes but not to the time axis.
        /// </summary>
        private double MinimumRange = 0.1;

        /// <summary>
        /// Comes from an as cast, so it is null when the device's programming object is not an
        /// IDCProgramming. StartMonitor and every answer handler call into it.
        /// </summary>
        private IDCProgramming Programing;

        /// <summary>
        /// Created in InitializeViewModel. MouseDoubleClickExecution takes it without waiting, so a
        /// double-click while the selection window is up does nothing.
        /// </summary>
        private Mutex mutex;
        private bool IsSelectionWindowOpen;

        private const int HundredMillePerDevison = 100;
        /// <summary>
        /// Milliseconds per time-axis unit, used by StartMonitor and the timer callback. Dividing
        /// elapsed milliseconds by 1000 puts the x axis in seconds, matching SecondTimeUnit.
        /// </summary>
        private const int SeconedPerDevison = 1000;
        private const int MinutePerDevison = 60000;
        private const int HourPerDevison = 3600000;

        private const string SecondTimeUnit = "1 s";

        private const string TimeAxisTitlePrefix = "Time";

        private const string CurrentKey = "Current";

        private const string VoltageKey = "Voltage";

        private const string TimeKey = "Time";

        private const string VoltageAxisTitle = "Voltage [V]";

        private const string CurrentAxisTitle = "Current [A]";

        private const string MeasuredVoltageAxisTitle = "Measured Voltage";

        private const string MeasuredCurrentAxisTitle = "Measured Current";

        private const string ProgrammedVoltageAxisTitle = "Programmed Voltage";

        private const string ProgrammedCurrentAxisTitle = "Programmed Current";

        /// <summary>
        /// Stops StartMonitor from starting a second set of query loops and a second timer; only
        /// StopMonitor clears it.
        /// </summary>
        private bool IsRealTimeChartRunning = false;

        /// <summary>
        /// Every answer handler checks this before re-sending its query. StopMonitor clears it, so
        /// each loop ends after its next answer rather than at once.
        /// </summary>
        private bool IsActivated = false;

        /// <summary>
        /// StartMonitor increments this and the loops it starts capture the new value. A loop whose
        /// captured value no longer matches stops re-sending, so a quick stop and restart does not
        /// leave two loops running per quantity.
        /// </summary>
        private int MonitorGeneration = 0;

        private object locker;

        /// <summary>
        /// These four flags mirror the series visibility set in SeriesSelectionVisibility.
        /// UpdateChart refills only the series whose flag is set, so hidden series keep their last
        /// points.
        /// </summary>
        private bool IsMesauredVoltageVisible;

        private bool IsMesauredCurrentVisible;

        private bool IsProgrammedVoltageVisible;

        private bool IsProgrammedCurrentVisible;

        private IDeviceAccess DeviceManager;

        /// <summary>
        /// Thread-pool timer that drives UpdateChart; it is null while monitoring is stopped.
        /// </summary>
        private Timer UpdateChartTimer;
        private ICommand mouseDoubleClickCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves the device access service from the global container and starts with all four
        /// series selected.
        /// </summary>
        public WaveformRealTimeChartViewModel(IChartRepository chartRepository)
        {
            this.chartRepository = chartRepository;
            SeriesSelectionVisibility(true, true, true, true);
            DeviceManager = BootstrapCore.ContainerManager.Resolve<IDeviceAccess>();
            Programing = DeviceManager.Programming as IDCProgramming;
            ChartVisibility = Visibility.Visible;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces all three axes under the plot lock. Each axis sets Maximum and AbsoluteMaximum
        /// to the same value with a zero minimum, so the view opens fully zoomed out and zoom or
        /// pan stays within 0..max; for example, NumberOfDevisions 10 shows ten time units. The
        /// keys must match the series' axis keys so the series keep finding their axes. The redraw
        /// is requested after the lock is released.
        /// </summary>
        public void ChangedAxes(double NumberOfDevisions, double MaximumVoltage, double MaximumCurrent)
        {
            lock (PlotModel.SyncRoot)
            {
                PlotModel.Axes.Clear();

                PlotModel.Axes.Add(new LinearAxis
                {
                    IsZoomEnabled = true,
                    Position = AxisPosition.Bottom,
                    AbsoluteMaximum = NumberOfDevisions,
                    Maximum = NumberOfDevisions,
                    AbsoluteMinimum = 0,
                    Minimum = 0,
                    Key = TimeKey,
                    Title = GetTimeTiltle(SecondTimeUnit),
                    FontSize = 14
                });

                PlotModel.Axes.Add(new LinearAxis
                {
                    IsZoomEnabled = true,
                    Position = AxisPosition.Left,
                    AbsoluteMaximum = MaximumVoltage,
                    Maximum = MaximumVoltage,
                    AbsoluteMinimum = 0,
                    Minimum = 0,
                    Title = VoltageAxisTitle,
                    FontSize = 14,
                    Key = VoltageKey,
                    MinimumRange = MinimumRange,
                });

                PlotModel.Axes.Add(new LinearAxis
                {
                    IsZoomEnabled = true,
                    Position = AxisPosition.Right,
                    AbsoluteMaximum = MaximumCurrent,
                    Maximum = MaximumCurrent,
                    AbsoluteMinimum = 0,
                    Minimum = 0,
                    Title = CurrentAxisTitle,
                    FontSize = 14,
                    Key = CurrentKey,
                    MinimumRange = MinimumRange,
                });
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Adds the four series in a fixed order: voltage lines use the left axis and current lines
        /// the right one, with programmed values solid and measured values dashed. The titles set
        /// here are what every later lookup matches on.
        /// </summary>
        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();
            PlotModel.LegendPosition = LegendPosition.RightTop;
            PlotModel.LegendPlacement = LegendPlacement.Inside;
            PlotModel.Series.Add(new LineSeries()
            {
                Title = ProgrammedVoltageAxisTitle,
                YAxisKey = VoltageKey,
                XAxisKey = TimeKey,
                LineStyle = LineStyle.Solid,
                Color = OrangeLineColor,
            });

            PlotModel.Series.Add(new LineSeries()
            {
                Title = MeasuredVoltageAxisTitle,
                YAxisKey = VoltageKey,
                XAxisKey = TimeKey,
                LineStyle = LineStyle.Dash,
                Color = GreenLineColor,
            });

            PlotModel.Series.Add(new LineSeries()
            {
                Title = ProgrammedCurrentAxisTitle,
                YAxisKey = CurrentKey,
                XAxisKey = TimeKey,
                LineStyle = LineStyle.Solid,
                Color = BlueLineColor,
            });

            PlotModel.Series.Add(new LineSeries()
            {
                Title = MeasuredCurrentAxisTitle,
                YAxisKey = CurrentKey,
                XAxisKey = TimeKey,
                LineStyle = LineStyle.Dash,
                Color = RedLineColor,
            });
            ShowGird(true);

        }

        /// <summary>
        /// Empties every line and shows or hides all of them by the connection state. Only
        /// IsVisible changes here; the four selection flags keep their values, so UpdateChart still
        /// refills by those flags.
        /// </summary>
        public void InitializeGraph(bool ConnectionState)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var series in PlotModel.Series)
                {
                    if (series is LineSeries lineSeries)
                    {
                        lineSeries.Points.Clear();
                        lineSeries.IsVisible = ConnectionState;
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// "1 s" yields "Time [1 unit = 1 s]".
        /// </summary>
        private string GetTimeTiltle(string TimeUnits)
        {
            return TimeAxisTitlePrefix + string.Format(" [1 unit = {0}]", TimeUnits);
        }

        /// <summary>
        /// Runs on the timer thread. When the repository grants access, each selected series is
        /// rebuilt from its repository list under the plot lock, and access is released only after
        /// the redraw is requested. When access is refused the tick does nothing, and the chart
        /// keeps its previous points until a later tick gets access.
        /// </summary>
        public void UpdateChart(int TimePerDevision)
        {
            if (chartRepository.GetAccess())
            {
                lock (PlotModel.SyncRoot)
                {
                    if (IsMesauredVoltageVisible)
                    {
                        UpdateLine(MeasuredVoltageAxisTitle, chartRepository.MeasuredVoltageList, TimePerDevision);
                    }
                    if (IsProgrammedVoltageVisible)
                    {
                        UpdateLine(ProgrammedVoltageAxisTitle, chartRepository.ProgrammedVoltageList, TimePerDevision);
                    }
                    if (IsMesauredCurrentVisible)
                    {
                        UpdateLine(MeasuredCurrentAxisTitle, chartRepository.MeasuredCurrentList, TimePerDevision);
                    }
                    if (IsProgrammedCurrentVisible)
                    {
                        UpdateLine(ProgrammedCurrentAxisTitle, chartRepository.ProgrammedCurrentList, TimePerDevision);
                    }
                }
                PlotModel.InvalidatePlot(true);
                chartRepository.ReleaseAccess();
            }
        }

        /// <summary>
        /// Rebuilds one series from scratch. Each sample's x is the milliseconds since the list's
        /// first sample divided by TimePerDevision, and its y is the value. With TimePerDevision
        /// 1000, samples at t0, t0+200 ms and t0+2500 ms map to x 0, 0.2 and 2.5. An empty list
        /// gives no points, since list[0] is read only inside the projection.
        /// </summary>
        private void UpdateLine(string seriesName, IReadOnlyList<Tuple<double, DateTime>> list, int TimePerDevision)
        {
            ClearSeries(seriesName);
            AddSeriesPoints(list.Select(i => new DataPoint((i.Item2 - list[0].Item2).TotalMilliseconds / TimePerDevision, i.Item1)).ToList(), seriesName);
        }

        /// <summary>
        /// Applies each flag to the series with the matching title, for both drawing and the
        /// legend, and stores the flag for UpdateChart. A flag is stored only when a series with
        /// that title exists in PlotModel.Series.
        /// </summary>
        public void SeriesSelectionVisibility(bool IsMesauredVoltageVisible, bool IsMesauredCurrentVisible, bool IsProgrammedVoltageVisible, bool IsProgrammedCurrentVisible)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var series in PlotModel.Series)
                {
                    if (series.Title == MeasuredVoltageAxisTitle)
                    {
                        series.RenderInLegend = IsMesauredVoltageVisible;
                        series.IsVisible = IsMesauredVoltageVisible;
                        this.IsMesauredVoltageVisible = IsMesauredVoltageVisible;
                    }
                    else if (series.Title == MeasuredCurrentAxisTitle)
                    {
                        series.RenderInLegend = IsMesauredCurrentVisible;
                        series.IsVisible = IsMesauredCurrentVisible;
                        this.IsMesauredCurrentVisible = IsMesauredCurrentVisible;
                    }
                    else if (series.Title == ProgrammedVoltageAxisTitle)
                    {
                        series.RenderInLegend = IsProgrammedVoltageVisible;
                        series.IsVisible = IsProgrammedVoltageVisible;
                        this.IsProgrammedVoltageVisible = IsProgrammedVoltageVisible;
                    }
                    else if (series.Title == ProgrammedCurrentAxisTitle)
                    {
                        series.RenderInLegend = IsProgrammedCurrentVisible;
                        series.IsVisible = IsProgrammedCurrentVisible;
                        this.IsProgrammedCurrentVisible = IsProgrammedCurrentVisible;
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Passes the new scale to the repository, then has it rebuild its current and voltage
        /// lines in that order.
        /// </summary>
        public void UpdateTimePerDivision(int TimePerDevision)
        {
            chartRepository.UpdateTimePerDivision(TimePerDevision);
            chartRepository.ClearAndFillCurrentlines();
            chartRepository.ClearAndFillVoltagelines();
        }

        /// <summary>
        /// Creates the mutex used by the double-click handler and resets the four selection flags
        /// to shown; the series themselves are not touched here.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            mutex = new Mutex();
            locker = new object();
            IsMesauredVoltageVisible = true;
            IsMesauredCurrentVisible = true;
            IsProgrammedVoltageVisible = true;
            IsProgrammedCurrentVisible = true;
            SatckTrackerState(false);
        }

        /// <summary>
        /// Does nothing while already running. Otherwise it marks monitoring active, takes a new
        /// generation and sends the first round of queries, each with a handler that re-sends the
        /// same query on answer. It then sets the repository to 1000 ms per division, rebuilds its
        /// lines and starts the 200 ms redraw timer with no initial delay.
        /// </summary>
        public void StartMonitor()
        {
            if (!IsRealTimeChartRunning)
            {
                IsActivated = true;
                IsRealTimeChartRunning=true;
                // Each handler lambda below captures this value and compares it with
                // MonitorGeneration on every answer.
                int generation = ++MonitorGeneration;
                // Chaining is used only for the ZPlus series when the protocol supports it. Every
                // other device falls back to four separate self-repeating queries.
                if (DeviceManager.Product.GetSeries() == ESeries.ZPlus && Programing.IsProtocolSupportChaining())
                {
                    // Send Chain command for ZU product
                    MessageOptions options = GetNonInteractiveMsgOptin(answer => UpdateMultiCommands(answer, generation));
                    // UpdateMultiCommands reads the chained answer's fields by position in this
                    // same order: measured voltage, programmed voltage, measured current,
                    // programmed current.
                    List<ISendMessage> messages = new List<ISendMessage>(){ Programing.GetQueryMEASureVOLTageMessage(options),
                                                                            Programing.GetQueryVOLTageMessage(options),
                                                                            Programing.GetQueryMEASureCURRentMessage(options),
                                                                            Programing.GetQueryCURRentMessage(options)};
                    Programing.SendChainingMessage(messages, options);
                }
                else
                {
                    // This starts four independent loops, one per quantity, each re-querying only
                    // after its own answer. The four values can therefore be sampled at different
                    // moments.
                    Programing.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredVoltage(answer, generation)));
                    Programing.QueryVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgVoltage(answer, generation)));
                    Programing.QueryMEASureCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredCurrent(answer, generation)));
                    Programing.QueryCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgCurrent(answer, generation)));
                }
                chartRepository.UpdateTimePerDivision(SeconedPerDevison);
                chartRepository.ClearAndFillCurrentlines();
                chartRepository.ClearAndFillVoltagelines();
                StartUpdateChart(200);  // 200 is ms time
            }
        }
        /// <summary>
        /// Sends one round of queries tagged with the current generation. In the chained case the
        /// answer handler keeps the loop going as StartMonitor's does.
        /// </summary>
        private void SendRequestsRealTime()
        {
            if (DeviceManager.Product.GetSeries() == ESeries.ZPlus && Programing.IsProtocolSupportChaining())
            {
                // Send Chain command for ZU product
                MessageOptions options = GetNonInteractiveMsgOptin(answer => UpdateMultiCommands(answer, MonitorGeneration));
                List<ISendMessage> messages = new List<ISendMessage>(){ Programing.GetQueryMEASureVOLTageMessage(options),
                                                                        Programing.GetQueryVOLTageMessage(options),
                                                                        Programing.GetQueryMEASureCURRentMessage(options),
                                                                        Programing.GetQueryCURRentMessage(options)};
                Programing.SendChainingMessage(messages, options);
            }
            else
            {
                MessageOptions msgOptions = GetNonInteractiveMsgOptin(answer => UpdateMultiCommands(answer, MonitorGeneration));
                Programing.QueryMEASureVOLTage(msgOptions);
                Programing.QueryVOLTage(msgOptions);
                Programing.QueryMEASureCURRent(msgOptions);
                Programing.QueryCURRent(msgOptions);
            }
        }

        /// <summary>
        /// Stops redrawing first, then clears the flags and the repository. Queries already sent
        /// still get answered, and their handlers see IsActivated false and end the loop. A late
        /// answer can still add one value to the freshly cleared repository, because handlers store
        /// before checking.
        /// </summary>
        public void StopMonitor()
        {
            StopUpdateChart();
            IsActivated = false;
            IsRealTimeChartRunning = false;
            chartRepository.ClearAll();
        }

        /// <summary>
        /// In the shown code these four forwarders are the only places where answers reach the
        /// repository. The answer handlers call them while the timer thread reads the lists.
        /// </summary>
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
        /// Function to execute if the device supports multi-commands
        /// </summary>
        private void UpdateMultiCommands(IReceivedMessage Answer, int generation)
        {
            // Parses a chained answer such as "12.5;12.0;1.2;3.0" into measured voltage 12.5,
            // programmed voltage 12.0, measured current 1.2 and programmed current 3.0, with
            // invariant culture so '.' is the decimal mark. A field that fails to parse is skipped
            // on its own. With fewer than four fields, the catch swallows the index error and the
            // fields before it stay stored.
            if (Answer is ReceivedQueryMessage msg)
            {
                try
                {
                    string messageanswer = msg.GetAnswer();
                    if (!string.IsNullOrEmpty(messageanswer))
                    {
                        string[] split = messageanswer.Split(';');
                        if (double.TryParse(split[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double measuredVoltage))
                        {
                            UpdateMeasuredVoltageLines(measuredVoltage);
                        }
                        if (double.TryParse(split[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double progVoltage))
                        {
                            UpdateProgVoltageLines(progVoltage);
                        }
                        if (double.TryParse(split[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double measuredCurrent))
                        {
                            UpdateMeasuredCurrentLines(measuredCurrent);
                        }
                        if (double.TryParse(split[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double progCurrent))
                        {
                            UpdateProgCurrentLines(progCurrent);
                        }
                    }
                }
                catch { }
            }
            // The query is re-sent even when the answer was not a query reply or could not be
            // parsed, so a bad answer does not end the loop. Only deactivation or a newer
            // generation does.
            if (IsActivated && generation == MonitorGeneration)
            {
                MessageOptions options = GetNonInteractiveMsgOptin(answer => UpdateMultiCommands(answer, generation));
                List<ISendMessage> messages = new List<ISendMessage>(){Programing.GetQueryMEASureVOLTageMessage(options),
                                                                        Programing.GetQueryVOLTageMessage(options),
                                                                        Programing.GetQueryMEASureCURRentMessage(options),
                                                                        Programing.GetQueryCURRentMessage(options)};
                Programing.SendChainingMessage(messages, options);
            }

        }

        /// <summary>
        /// Function to execute if the device doesn't support multi-commands
        /// </summary>
        private void UpdateRealTimeProgVoltage(IReceivedMessage Answer, int generation)
        {
            // Each answer is handled on a newly started thread, which parses the single value,
            // stores it and sends the next query of the same kind with the same generation. The
            // three handlers below follow the same pattern for their quantities.
            new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string messageanswer = msg.GetAnswer();
                    if (!string.IsNullOrEmpty(messageanswer))
                    {
                        if (double.TryParse(messageanswer, NumberStyles.Float, CultureInfo.InvariantCulture, out double progVoltage))
                        {
                            UpdateProgVoltageLines(progVoltage);
                        }
                    }
                }
                // Ends this quantity's loop once monitoring stops or StartMonitor has begun a
                // newer generation.
                if (IsActivated && generation == MonitorGeneration)
                {
                    Programing.QueryVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgVoltage(answer, generation)));
                }
            }).Start();
        }
        private void UpdateRealTimeMeasuredCurrent(IReceivedMessage Answer, int generation)
        {
            new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string messageanswer = msg.GetAnswer();
                    if (!string.IsNullOrEmpty(messageanswer))
                    {
                        if (double.TryParse(messageanswer, NumberStyles.Float, CultureInfo.InvariantCulture, out double measuredCurrent))
                        {
                            UpdateMeasuredCurrentLines(measuredCurrent);
                        }
                    }
                }
                if (IsActivated && generation == MonitorGeneration)
                {
                    Programing.QueryMEASureCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredCurrent(answer, generation)));
                }
            }).Start();
        }
        private void UpdateRealTimeProgCurrent(IReceivedMessage Answer, int generation)
        {
            new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string messageanswer = msg.GetAnswer();
                    if (!string.IsNullOrEmpty(messageanswer))
                    {
                        if (double.TryParse(messageanswer, NumberStyles.Float, CultureInfo.InvariantCulture, out double progCurrent))
                        {
                            UpdateProgCurrentLines(progCurrent);
                        }
                    }
                }
                if (IsActivated && generation == MonitorGeneration)
                {
                    Programing.QueryCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgCurrent(answer, generation)));
                }
            }).Start();
        }
        private void UpdateRealTimeMeasuredVoltage(IReceivedMessage Answer, int generation)
        {
            new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage msg)
                {
                    string messageanswer = msg.GetAnswer();
                    if (!string.IsNullOrEmpty(messageanswer))
                    {
                        if (double.TryParse(messageanswer, NumberStyles.Float, CultureInfo.InvariantCulture, out double measuredVoltage))
                        {
                            UpdateMeasuredVoltageLines(measuredVoltage);
                        }
                    }
                }
                if (IsActivated && generation == MonitorGeneration)
                {
                    Programing.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredVoltage(answer, generation)));
                }
            }).Start();

        }

        /// <summary>
        /// Setting both times to Infinite stops further callbacks before the timer is disposed.
        /// With no timer this does nothing, and nulling the field makes StartUpdateChart create a
        /// fresh one.
        /// </summary>
        private void StopUpdateChart()
        {
            UpdateChartTimer?.Change(Timeout.Infinite, Timeout.Infinite);
            UpdateChartTimer?.Dispose();
            UpdateChartTimer = null;
        }

        /// <summary>
        /// The first callback fires at once, then every IntervalTime ms on a thread-pool thread.
        /// Callbacks can overlap if one runs longer than the interval.
        /// </summary>
        private void StartUpdateChart(int IntervalTime)
        {
            UpdateChartTimer = new System.Threading.Timer(UpdateChartCallback, null, 0, IntervalTime);
        }

        /// <summary>
        /// Always scales by 1000 ms per division, matching the "1 s" unit in the time axis title.
        /// </summary>
        private void UpdateChartCallback(object a)
        {
            UpdateChart(SeconedPerDevison);
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                if (mouseDoubleClickCommand == null)
                {
                    mouseDoubleClickCommand = new RelayCommand(MouseDoubleClickExecution);
                }
                return mouseDoubleClickCommand;
            }
        }

        /// <summary>
        /// WaitOne(0) tries the mutex without blocking, so a double-click while the window is open
        /// is ignored, and the flag is a second guard. ReleaseMutex must run on the thread that
        /// acquired the mutex. That holds when the code after the await resumes on the UI thread
        /// that handled the click.
        /// </summary>
        private async void MouseDoubleClickExecution()
        {
            if (!IsSelectionWindowOpen && mutex.WaitOne(0))
            {
                IsSelectionWindowOpen = true;
                await ShowChangeLoggerSettingsWindow();
                IsSelectionWindowOpen = false;
                mutex.ReleaseMutex();
            }
        }

        #endregion Public Methods



        #region Private Methods

        /// <summary>
        /// Seeds the selection view model from the current chart setup, then shows the view as a
        /// child window covering the whole main window. Once the awaited window closes, it copies
        /// the chosen Charts back through SetChartSelectionModel. Application.Current.MainWindow
        /// must be a MetroWindow, or the cast throws.
        /// </summary>
        protected async Task ShowChangeLoggerSettingsWindow()
        {
            var chartSelectionView = new ChartSelectionView { IsModal = false };

            if (chartSelectionView.DataContext is ChartSelectionViewModel chartSelectionViewModel)
            {
                chartSelectionViewModel.SetEntries(CreateChartSelectionModel());
            }
            await MahApps.Metro.SimpleChildWindow.ChildWindowManager.ShowChildWindowAsync((MetroWindow)Application.Current.MainWindow, chartSelectionView, MahApps.Metro.SimpleChildWindow.ChildWindowManager.OverlayFillBehavior.FullWindow);

            if (chartSelectionView.DataContext is ChartSelectionViewModel chartSelectionModel)
            {
                SetChartSelectionModel(chartSelectionModel.Charts);
            }
        }

        #endregion Private Methods
    }
}
