/*
 * Plots live voltage and current readings of a DC power supply against elapsed time. StartMonitor
 * starts a self-repeating query loop to the device: either one chained message of four queries, or
 * four separate queries. Each reply callback stores the parsed value in the chart repository and
 * sends the next query. A generation counter and IsActivated end these loops after StopMonitor or
 * a restart. Separately, a 200 ms timer calls UpdateChart, which takes repository access, rebuilds
 * each visible series from the stored lists and redraws. Double-clicking the chart opens a child
 * window in which the series shown are chosen.
 */
using MahApps.Metro.SimpleChildWindow;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.ChartSelection;
using VirtualControlPanel.GUI.Views.DC.ChartSelection;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer
{
    internal class SequencerRealTimeChartViewModel : BaseChartViewModel
    {
        /// <summary>
        /// Holds the measured and programmed voltage and current lists. The reply callbacks write
        /// to it and UpdateChart reads from it under GetAccess/ReleaseAccess.
        /// </summary>
        readonly IChartRepository chartRepository;

        /// <summary>
        /// Milliseconds per time-axis unit. UpdateLine divides elapsed milliseconds by one of these
        /// values: for example, 60000 makes one unit equal one minute. StartMonitor and the timer
        /// tick use the 1000 value.
        /// </summary>
        const int HundredMillePerDevison = 100;
        const int SeconedPerDevison = 1000;
        const int MinutePerDevison = 60000;
        const int HourPerDevison = 3600000;

        const string SecondTimeUnit = "1 s";

        const string TimeAxisTitlePrefix = "Time";

        const string CurrentKey = "Current";
        const string VoltageKey = "Voltage";
        const string TimeKey = "Time";

        const string VoltageAxisTitle = "Voltage [V]";
        const string CurrentAxisTitle = "Current [A]";

        const string MeasuredVoltageAxisTitle = "Measured Voltage";                                                         
        const string MeasuredCurrentAxisTitle = "Measured Current";       

        const string ProgrammedVoltageAxisTitle = "Programmed Voltage";
        const string ProgrammedCurrentAxisTitle = "Programmed Current";

        /// <summary>
        /// Passed as MinimumRange to the voltage and current axes, so zooming in cannot shrink
        /// either axis below a span of 0.1.
        /// </summary>
        double MinimumRange = 0.1;
        /// <summary>
        /// These four flags decide which series UpdateChart refills. SeriesSelectionVisibility sets
        /// them together with the series' visibility.
        /// </summary>
        bool IsMesauredVoltageVisible;                                                    
        bool IsMesauredCurrentVisible;

        bool IsProgrammedVoltageVisible;
        bool IsProgrammedCurrentVisible;

        /// <summary>
        /// IsActivated lets the query loops continue. IsRealTimeChartRunning blocks a second
        /// StartMonitor. MonitorGeneration is increased at each start and captured by that start's
        /// callbacks.
        /// </summary>
        bool IsActivated = false;
        bool IsRealTimeChartRunning = false;
        int MonitorGeneration = 0;

        /// <summary>
        /// Both are cast with 'as' from the resolved device access. StartMonitor and the callbacks
        /// call members on them, so they must be non-null by then.
        /// </summary>
        IDCSeries Product;
        IDCProgramming Programming;

        /// <summary>
        /// mutex and IsSelectionWindowOpen together keep a second selection window from opening
        /// while one is shown.
        /// </summary>
        Mutex mutex;
        bool IsSelectionWindowOpen;
        object locker;

        /// <summary>
        /// Periodic redraw timer. StartUpdateChart creates it, and StopUpdateChart stops and
        /// disposes it.
        /// </summary>
        Timer UpdateChartTimer;

        public SequencerRealTimeChartViewModel(IChartRepository chartRepository) : base()
        {
            this.chartRepository = chartRepository;

            SeriesSelectionVisibility(true, true, true, true);

            // The device access comes from the global container, not from the constructor
            // parameters.
            var access = BootstrapCore.ContainerManager.Resolve<IDeviceAccess>();

            Product = access.Product as IDCSeries;

            Programming = access.Programming as IDCProgramming;

            ChartVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Replaces all axes with a fresh time, voltage and current set. The time axis spans 0 to
        /// NumberOfDevisions, voltage spans 0 to MaximumVoltage on the left, and current spans 0 to
        /// MaximumCurrent on the right. Setting AbsoluteMaximum equal to Maximum keeps zooming and
        /// panning inside those limits.
        /// </summary>
        public void ChangedAxes(double NumberOfDevisions, double MaximumVoltage, double MaximumCurrent)
        {
            lock (PlotModel.SyncRoot)
            {
                // Old axes are dropped before the new ones are added. The series find their axes
                // through TimeKey, VoltageKey and CurrentKey, so these keys must match the
                // XAxisKey and YAxisKey set in InitializePlotModel.
                PlotModel.Axes.Clear();

                //Time Axis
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

                //Voltage Axis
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
                    MinimumRange = MinimumRange
                });

                //Current Axis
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
                    MinimumRange = MinimumRange
                });
            }

            PlotModel.InvalidatePlot(true);
        }

        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();

            PlotModel.LegendPosition = LegendPosition.RightTop;
            PlotModel.LegendPlacement = LegendPlacement.Inside;

            // Each series' Title doubles as its lookup name in UpdateChart and
            // SeriesSelectionVisibility. Voltage series bind to the left axis and current series
            // to the right axis by key. Programmed values are drawn solid and measured values
            // dashed.
            PlotModel.Series.Add(new LineSeries { Title = ProgrammedVoltageAxisTitle, YAxisKey = VoltageKey, XAxisKey = TimeKey, LineStyle = LineStyle.Solid, Color = OrangeLineColor });
            PlotModel.Series.Add(new LineSeries { Title = MeasuredVoltageAxisTitle, YAxisKey = VoltageKey, XAxisKey = TimeKey, LineStyle = LineStyle.Dash, Color = GreenLineColor });
            PlotModel.Series.Add(new LineSeries { Title = ProgrammedCurrentAxisTitle, YAxisKey = CurrentKey, XAxisKey = TimeKey, LineStyle = LineStyle.Solid, Color = BlueLineColor});
            PlotModel.Series.Add(new LineSeries { Title = MeasuredCurrentAxisTitle, YAxisKey = CurrentKey, XAxisKey = TimeKey, LineStyle = LineStyle.Dash, Color = RedLineColor});
            ShowGird(true);
        }

        /// <summary>
        /// Empties every line series and sets its IsVisible to ConnectionState. The selection flags
        /// are left as they are, so UpdateChart keeps refilling the series those flags mark
        /// visible.
        /// </summary>
        public void InitializeGraph(bool ConnectionState)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var s in PlotModel.Series)
                {
                    if (s is LineSeries series)
                    {
                        series.Points.Clear();
                        series.IsVisible = ConnectionState;
                    }
                }
            }

            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// For example, "1 s" gives "Time [1 unit = 1 s]".
        /// </summary>
        private string GetTimeTiltle(string TimeUnits)
        {
            return TimeAxisTitlePrefix + String.Format(" [1 unit = {0}]", TimeUnits);
        }

        /// <summary>
        /// Runs on a timer thread. When GetAccess returns false, this tick does nothing and
        /// ReleaseAccess is not called. Otherwise each selected series is rebuilt under the plot
        /// lock, the plot is redrawn, and access is then released.
        /// </summary>
        public void UpdateChart(int TimePerDevision)
        {
            if (chartRepository.GetAccess())
            {
                lock (PlotModel.SyncRoot)
                {
                    if(IsMesauredVoltageVisible)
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
        /// Clears the named series and refills it from the whole list. X is the time since the
        /// list's first entry divided by TimePerDevision, and Y is the stored value. For example,
        /// entries at 0, 500 and 1500 ms with TimePerDevision 1000 give x = 0, 0.5 and 1.5. An
        /// empty list yields no points, so list[0] is never read.
        /// </summary>
        private void UpdateLine(string seriesName, IReadOnlyList<Tuple<double, DateTime>> list, int TimePerDevision)
        {
            ClearSeries(seriesName);
            AddSeriesPoints(
                list
                    .Select(i => new OxyPlot.DataPoint((i.Item2 - list[0].Item2).TotalMilliseconds / TimePerDevision, i.Item1))
                    .ToList(), seriesName);
        }

        /// <summary>
        /// Series are matched by title. Each one gets both its legend entry and its visibility from
        /// the matching argument. A flag is only updated when a series with that title is present
        /// in PlotModel.Series.
        /// </summary>
        public void SeriesSelectionVisibility(bool IsMesauredVoltageVisible, bool IsMesauredCurrentVisible, bool IsProgrammedVoltageVisible, bool IsProgrammedCurrentVisible)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var s in PlotModel.Series)
                {
                    if (s.Title == MeasuredVoltageAxisTitle)
                    {
                        s.RenderInLegend = IsMesauredVoltageVisible;
                        s.IsVisible = IsMesauredVoltageVisible;
                        this.IsMesauredVoltageVisible = IsMesauredVoltageVisible;
                    }
                    else if (s.Title == MeasuredCurrentAxisTitle)
                    {
                        s.RenderInLegend = IsMesauredCurrentVisible;
                        s.IsVisible = IsMesauredCurrentVisible;
                        this.IsMesauredCurrentVisible = IsMesauredCurrentVisible;
                    }
                    else if (s.Title == ProgrammedVoltageAxisTitle)
                    {
                        s.RenderInLegend = IsProgrammedVoltageVisible;
                        s.IsVisible = IsProgrammedVoltageVisible;
                        this.IsProgrammedVoltageVisible = IsProgrammedVoltageVisible;
                    }
                    else if (s.Title == ProgrammedCurrentAxisTitle)
                    {
                        s.RenderInLegend = IsProgrammedCurrentVisible;
                        s.IsVisible = IsProgrammedCurrentVisible;
                        this.IsProgrammedCurrentVisible = IsProgrammedCurrentVisible;
                    }
                }
            }

            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Only the repository is given the new value and refilled. The timer still calls
        /// UpdateChart with SeconedPerDevison.
        /// </summary>
        public void UpdateTimePerDivision(int TimePerDevision)
        {
            chartRepository.UpdateTimePerDivision(TimePerDevision);
            chartRepository.ClearAndFillCurrentlines();
            chartRepository.ClearAndFillVoltagelines();
        }

        /// <summary>
        /// Creates the mutex used by the double-click handler and turns all four series flags on.
        /// </summary>
        public async override Task InitializeViewModel()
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
        /// Ignored while a monitor is already running. The generation captured here travels in
        /// every reply callback of this run, so loops from an earlier run stop at their next reply
        /// instead of polling alongside this one.
        /// </summary>
        public void StartMonitor()
        {
            if (!IsRealTimeChartRunning)
            {
                IsActivated = true;
                IsRealTimeChartRunning = true;
                int generation = ++MonitorGeneration;

                // For GenesysPlusDC with chaining support, the four queries go out as one chained
                // message that shares one callback, which is UpdateMultiCommands. The message
                // order here sets the field order that callback parses.
                if (Product.GetSeries() == ESeries.GenesysPlusDC && Programming.IsProtocolSupportChaining())
                {
                    var InteractiveCommandsConfig = GetNonInteractiveMsgOptin(answer => UpdateMultiCommands(answer, generation));

                    var list = new List<ISendMessage>();
                    list.Add(Programming.GetQueryMEASureVOLTageMessage(InteractiveCommandsConfig));
                    list.Add(Programming.GetQueryVOLTageMessage(InteractiveCommandsConfig));
                    list.Add(Programming.GetQueryMEASureCURRentMessage(InteractiveCommandsConfig));
                    list.Add(Programming.GetQueryCURRentMessage(InteractiveCommandsConfig));

                    Programming.SendChainingMessage(list, InteractiveCommandsConfig);
                }
                else
                {
                    // Otherwise, four independent query loops are started, each re-sending its own
                    // query from its reply handler.
                    Programming.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredVoltage(answer, generation)));
                    Programming.QueryVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgVoltage(answer, generation)));
                    Programming.QueryMEASureCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredCurrent(answer, generation)));
                    Programming.QueryCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgCurrent(answer, generation)));
                }

                // The repository is set to 1000 ms per unit and refilled before the timer starts,
                // matching the value UpdateChartCallback passes.
                chartRepository.UpdateTimePerDivision(SeconedPerDevison);
                chartRepository.ClearAndFillCurrentlines();
                chartRepository.ClearAndFillVoltagelines();

                // The first tick fires immediately, followed by one every 200 ms.
                StartUpdateChart(200);
            }
        }

        /// <summary>
        /// The timer is stopped before the repository is cleared, so no new ticks are scheduled.
        /// Clearing IsActivated makes each query loop stop after its next reply. StartMonitor may
        /// be called again afterwards.
        /// </summary>
        public void StopMonitor()
        {
            StopUpdateChart();

            IsActivated = false;
            IsRealTimeChartRunning = false;
            chartRepository.ClearAll();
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
        /// Handles one chained reply. Its ';'-separated fields are read in order as measured
        /// voltage, programmed voltage, measured current and programmed current, with invariant
        /// culture. For example, "12.5;12.0;1.3;2.0" stores those four values. A field that does
        /// not parse is skipped alone. A reply with fewer than four fields throws inside the try,
        /// so the remaining fields are dropped. The chain is then sent again if this run is still
        /// current.
        /// </summary>
        private void UpdateMultiCommands(IReceivedMessage Answer, int generation)
        {           
            if (Answer is ReceivedQueryMessage receivedAnswer)
            {
                try
                {
                    var Msg = receivedAnswer.GetAnswer();

                    if (!String.IsNullOrEmpty(Msg))
                    {
                        var split = Msg.Split(';');

                        if (Double.TryParse(split[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double Value))
                        {
                            UpdateMeasuredVoltageLines(Value);
                        }

                        if (Double.TryParse(split[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double ProgValue))
                        {
                            UpdateProgVoltageLines(ProgValue);
                        }

                        if (Double.TryParse(split[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double Value1))
                        {
                            UpdateMeasuredCurrentLines(Value1);
                        }

                        if (Double.TryParse(split[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double ProgValue2))
                        {
                            UpdateProgCurrentLines(ProgValue2);
                        }
                    }
                }
                catch (Exception)
                {
                    
                }
            }

            // This re-send keeps the loop going with one chained request at a time. A stale
            // generation or a stop ends the loop here.
            if (IsActivated && generation == MonitorGeneration)
            {
                var InteractiveCommandsConfig = GetNonInteractiveMsgOptin(answer => UpdateMultiCommands(answer, generation));

                var list = new List<ISendMessage>();
                list.Add(Programming.GetQueryMEASureVOLTageMessage(InteractiveCommandsConfig));
                list.Add(Programming.GetQueryVOLTageMessage(InteractiveCommandsConfig));
                list.Add(Programming.GetQueryMEASureCURRentMessage(InteractiveCommandsConfig));
                list.Add(Programming.GetQueryCURRentMessage(InteractiveCommandsConfig));

                Programming.SendChainingMessage(list, InteractiveCommandsConfig);
            }
        }

        /// <summary>
        /// The handling runs on a newly started thread, so the callback returns before the value is
        /// stored or the next query is sent. Its three sibling handlers follow the same pattern.
        /// </summary>
        private void UpdateRealTimeProgVoltage(IReceivedMessage Answer, int generation)
        {
            Thread demoThread = new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage receivedAnswer)
                {
                    var Msg = receivedAnswer.GetAnswer();

                    if (!String.IsNullOrEmpty(Msg))
                    {
                        if (Double.TryParse(Msg, NumberStyles.Float, CultureInfo.InvariantCulture, out double Value))
                        {
                            UpdateProgVoltageLines(Value);
                        }
                    }
                }

                // Re-queries the programmed voltage only while the monitor is active and this
                // callback belongs to the current run.
                if (IsActivated && generation == MonitorGeneration)
                {
                    Programming.QueryVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgVoltage(answer, generation)));
                }
            });

            demoThread.Start();
        }

        private void UpdateProgVoltage(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedAnswer)
            {
                var Msg = receivedAnswer.GetAnswer();

                if (!String.IsNullOrEmpty(Msg))
                {
                    if (Double.TryParse(Msg, out double Value))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same loop for measured current: parse with invariant culture, store, and re-query while
        /// the run is current.
        /// </summary>
        private void UpdateRealTimeMeasuredCurrent(IReceivedMessage Answer, int generation)
        {
            Thread demoThread = new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage receivedAnswer)
                {
                    var Msg = receivedAnswer.GetAnswer();

                    if (!String.IsNullOrEmpty(Msg))
                    {
                        if (Double.TryParse(Msg, NumberStyles.Float, CultureInfo.InvariantCulture, out double Value))
                        {
                            UpdateMeasuredCurrentLines(Value);
                        }
                    }
                }

                if (IsActivated && generation == MonitorGeneration)
                {
                    Programming.QueryMEASureCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredCurrent(answer, generation)));
                }
            });

            demoThread.Start();
        }

        /// <summary>
        /// Same loop for programmed current.
        /// </summary>
        private void UpdateRealTimeProgCurrent(IReceivedMessage Answer, int generation)
        {
            Thread demoThread = new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage receivedAnswer)
                {
                    var Msg = receivedAnswer.GetAnswer();

                    if (!String.IsNullOrEmpty(Msg))
                    {
                        if (Double.TryParse(Msg, NumberStyles.Float, CultureInfo.InvariantCulture, out double Value))
                        {
                            UpdateProgCurrentLines(Value);
                        }
                    }
                }

                if (IsActivated && generation == MonitorGeneration)
                {
                    Programming.QueryCURRent(GetNonInteractiveMsgOptin(answer => UpdateRealTimeProgCurrent(answer, generation)));
                }
            });

            demoThread.Start();
        }

        /// <summary>
        /// Same loop for measured voltage.
        /// </summary>
        private void UpdateRealTimeMeasuredVoltage(IReceivedMessage Answer, int generation)
        {
            Thread demoThread = new Thread(() =>
            {
                if (Answer is ReceivedQueryMessage receivedAnswer)
                {
                    var Msg = receivedAnswer.GetAnswer();

                    if (!String.IsNullOrEmpty(Msg))
                    {
                        if (Double.TryParse(Msg, NumberStyles.Float, CultureInfo.InvariantCulture, out double Value))
                        {
                            UpdateMeasuredVoltageLines(Value);
                        }
                    }
                }

                if (IsActivated && generation == MonitorGeneration)
                {
                    Programming.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(answer => UpdateRealTimeMeasuredVoltage(answer, generation)));
                }
            });

            demoThread.Start();
        }

        /// <summary>
        /// Safe to call when no timer exists. Change(-1, -1) cancels further callbacks before the
        /// timer is disposed and the field is cleared.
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
        /// StartMonitor calls this only on a non-running start, after StopMonitor has cleared the
        /// previous timer.
        /// </summary>
        private void StartUpdateChart(int IntervalTime)
        {
            UpdateChartTimer = new Timer(new TimerCallback(UpdateChartCallback), null, 0, IntervalTime);
        }

        /// <summary>
        /// Timer callback. It always redraws with 1000 ms per unit, so the x axis shows seconds.
        /// </summary>
        private void UpdateChartCallback(object unused)
        {
            UpdateChart(SeconedPerDevison);
        }

        #region Commands
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                if (mouseDoubleClickCommand == null)
                    mouseDoubleClickCommand = new RelayCommand(MouseDoubleClickExecution);
                return mouseDoubleClickCommand;
            }
        }

        /// <summary>
        /// WaitOne(0) returns at once instead of blocking. A Mutex can only be released by the
        /// thread that acquired it, so this relies on the code after the await resuming on the same
        /// thread.
        /// </summary>
        async void MouseDoubleClickExecution()
        {
            if (!IsSelectionWindowOpen && mutex.WaitOne(0))
            {
                IsSelectionWindowOpen = true;
                await ShowChangeLoggerSettingsWindow();
                IsSelectionWindowOpen = false;
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// The selection view is filled from the current state before it opens. After the child
        /// window has closed, its Charts are applied back through SetChartSelectionModel.
        /// </summary>
        protected async Task ShowChangeLoggerSettingsWindow()
        {
            var chartSelectionView = new ChartSelectionView { IsModal = false };
            var vm = chartSelectionView.DataContext;

            if (vm is ChartSelectionViewModel chartSelectionViewModel)
            {
                chartSelectionViewModel.SetEntries(CreateChartSelectionModel());
            }

            // The await completes when the child window closes, covering the whole main window
            // until then.
            await ChildWindowManager.ShowChildWindowAsync(Application.Current.MainWindow, chartSelectionView, ChildWindowManager.OverlayFillBehavior.FullWindow);

            // The DataContext is read again after closing, and the choices are applied only if it
            // is still a ChartSelectionViewModel.
            vm = chartSelectionView.DataContext;

            if (vm is ChartSelectionViewModel chartSelectionViewModel1)
            {
                SetChartSelectionModel(chartSelectionViewModel1.Charts);
            }
        }

        #endregion Commands

        private ICommand mouseDoubleClickCommand;
    }
}
