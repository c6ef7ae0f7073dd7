/*
 * Drives an OxyPlot line chart of a device's programmed and measured voltage and current over
 * time. InitializePlotModel creates four line series bound by key to a time axis and to voltage
 * and current axes, which ChangedAxes later clears and rebuilds. SeriesSelectionVisibility shows
 * or hides series and records which ones UpdateChart refreshes. UpdateChart takes repository
 * access, rebuilds each visible series from the repository's lists with time scaled into
 * divisions, redraws, and then releases access. Plot changes after setup are made under
 * PlotModel.SyncRoot, and the redraw request follows the lock.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Linq;
using System.Threading.Tasks;
using VirtualControlPanel.CrossPlatform.Services.RealTimeChart;
using VirtualControlPanel.GUI.ViewModels.Base;
using LineStyle = OxyPlot.LineStyle;
namespace VirtualControlPanel.GUI.ViewModels.DC.Control
{
    internal class LineChartViewModel : BaseChartViewModel
    {
        private readonly IChartRepository _chartRepository;
        private const string TimeAxisTitlePrefix = "Time";
        /// <summary>
        /// These keys bind series to axes through XAxisKey and YAxisKey, so each axis rebuilt in
        /// ChangedAxes must carry the same key as the series that point at it.
        /// </summary>
        private const string CurrentKey = "Current";
        private const string VoltageKey = "Voltage";
        private const string TimeKey = "Time";
        private const string VoltageAxisTitle = "Voltage [V]";
        private const string CurrentAxisTitle = "Current [A]";
        /// <summary>
        /// The series titles also serve as lookup names: UpdateLine and SeriesSelectionVisibility
        /// find series by these strings, so a title is both legend text and identifier.
        /// </summary>
        private const string MeasuredVoltageAxisTitle = "Measured Voltage";
        private const string MeasuredCurrentAxisTitle = "Measured Current";
        private const string ProgrammedVoltageAxisTitle = "Programmed Voltage";
        private const string ProgrammedCurrentAxisTitle = "Programmed Current";

        /// <summary>
        /// Mirrors of the four check boxes. UpdateChart refreshes only the series whose flag is
        /// set. They start true in InitializeViewModel and change only through
        /// SeriesSelectionVisibility.
        /// </summary>
        private bool IsMesauredVoltageVisible;
        private bool IsMesauredCurrentVisible;
        private bool IsProgrammedVoltageVisible;
        private bool IsProgrammedCurrentVisible;

        /// <summary>
        /// Constructor by default
        /// </summary>
        /// <param name="chartRepository">Chart repository interface belongs to whatever device </param>
        public LineChartViewModel(IChartRepository chartRepository)
        {
            _chartRepository = chartRepository;
        }

        /// <summary>
        /// Rebuilds the time, voltage and current axes of the plot
        /// </summary>
        /// <param name="TimeUnits">Time unit like a nano-, milli-, kilo -seconds</param>
        /// <param name="NumberOfDevisions">Tatal number of devisions per aplot</param>
        /// <param name="VoltageZoomEnabled"> State of zoom axis</param>
        /// <param name="CurrentZoomEnabled">State of zoom axis</param>
        /// <param name="MinimumVoltageRange">Min range after zoom axis</param>
        /// <param name="MinimumCurrentRange">Min range after zoom axis</param>
        /// <param name="MaximumVoltage">Device maximum voltage</param>
        /// <param name="MaximumCurrent">Device maximum current</param>
        public void ChangedAxes(string TimeUnits, double NumberOfDevisions, bool VoltageZoomEnabled, bool CurrentZoomEnabled, double MinimumVoltageRange, double MinimumCurrentRange,
           double MaximumVoltage, double MaximumCurrent)
        {
            // OxyPlot renders under the same SyncRoot, so clearing and re-adding the axes inside
            // the lock keeps a render from catching the model with no axes or only some of them.
            lock (PlotModel.SyncRoot)
            {
                // Clearing drops any zoom or pan the user applied; every new axis starts at its
                // full range from 0 to its maximum.
                PlotModel.Axes.Clear();

                //Time
                PlotModel.Axes.Add(new LinearAxis
                {
                    IsZoomEnabled = false,
                    Position = AxisPosition.Bottom,
                    AbsoluteMaximum = NumberOfDevisions,
                    Maximum = NumberOfDevisions,
                    AbsoluteMinimum = 0,
                    Minimum = 0,
                    Key = TimeKey,
                    Title = GetTimeTiltle(TimeUnits),
                    FontSize = 14,
                    
                });
                // Both branches build identical voltage and current axes and differ only in the
                // order they are added: voltage first when voltage zoom is on, current first
                // otherwise. Series find their axes by key, not by position.
                if (VoltageZoomEnabled)
                {
                    //Voltage
                    PlotModel.Axes.Add(new LinearAxis
                    {
                        IsZoomEnabled = VoltageZoomEnabled,
                        Position = AxisPosition.Left,
                        AbsoluteMaximum = MaximumVoltage,
                        Maximum = MaximumVoltage,
                        AbsoluteMinimum = 0,
                        Minimum = 0,
                        Title = VoltageAxisTitle,
                        FontSize = 14,
                        Key = VoltageKey,
                        MinimumRange = MinimumVoltageRange
                    });
                    //Current
                    PlotModel.Axes.Add(new LinearAxis
                    {
                        IsZoomEnabled = CurrentZoomEnabled,
                        Position = AxisPosition.Right,
                        AbsoluteMaximum = MaximumCurrent,
                        Maximum = MaximumCurrent,
                        AbsoluteMinimum = 0,
                        Minimum = 0,
                        Title = CurrentAxisTitle,
                        FontSize = 14,
                        Key = CurrentKey,
                        MinimumRange = MinimumCurrentRange
                    });
                }
                else
                {
                    //Current
                    PlotModel.Axes.Add(new LinearAxis
                    {
                        IsZoomEnabled = CurrentZoomEnabled,
                        Position = AxisPosition.Right,
                        AbsoluteMaximum = MaximumCurrent,
                        Maximum = MaximumCurrent,
                        AbsoluteMinimum = 0,
                        Minimum = 0,
                        Title = CurrentAxisTitle,
                        FontSize = 14,
                        Key = CurrentKey,
                        MinimumRange = MinimumCurrentRange
                    });
                    //Voltage
                    PlotModel.Axes.Add(new LinearAxis
                    {
                        IsZoomEnabled = VoltageZoomEnabled,
                        Position = AxisPosition.Left,
                        AbsoluteMaximum = MaximumVoltage,
                        Maximum = MaximumVoltage,
                        AbsoluteMinimum = 0,
                        Minimum = 0,
                        Title = VoltageAxisTitle,
                        FontSize = 14,
                        Key = VoltageKey,
                        MinimumRange = MinimumVoltageRange
                    });
                }
            }

            // Called after the lock is released; passing true makes OxyPlot refresh the series
            // data as well as repaint.
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Adds the four series in a fixed order, with solid lines for programmed values and dashed
        /// lines for measured values. Series reference their axes only by key, so the axes created
        /// in ChangedAxes complete the binding.
        /// </summary>
        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();

            //Legend at the top right, inside the plot area
            PlotModel.LegendPosition = LegendPosition.RightTop;
            PlotModel.LegendPlacement = OxyPlot.LegendPlacement.Inside;

            PlotModel.Series.Add(new LineSeries
            {
                Title = ProgrammedVoltageAxisTitle,
                YAxisKey = VoltageKey,
                XAxisKey = TimeKey,
                Color = OrangeLineColor,
                LineStyle = LineStyle.Solid
            });
            PlotModel.Series.Add(new LineSeries
            {
                Title = MeasuredVoltageAxisTitle,
                YAxisKey = VoltageKey,
                XAxisKey = TimeKey,
                Color = GreenLineColor,
                LineStyle = LineStyle.Dash
            });
            PlotModel.Series.Add(new LineSeries
            {
                Title = ProgrammedCurrentAxisTitle,
                YAxisKey = CurrentKey,
                XAxisKey = TimeKey,
                Color = BlueLineColor,
                LineStyle = LineStyle.Solid
            });
            PlotModel.Series.Add(new LineSeries
            {
                Title = MeasuredCurrentAxisTitle,
                YAxisKey = CurrentKey,
                XAxisKey = TimeKey,
                Color = RedLineColor,
                LineStyle = LineStyle.Dash
            });
        }
        /// <summary>
        /// Empties every line series and sets all of them visible or hidden together from the
        /// connection state. This bypasses the check box flags and RenderInLegend, so after a
        /// reconnect an unchecked series shows until SeriesSelectionVisibility runs again.
        /// </summary>
        public void InitializeGraph(bool ConnectionState)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var serie in PlotModel.Series)
                {
                    if (serie is LineSeries lineSeries)
                    {
                        lineSeries.Points.Clear();
                        lineSeries.IsVisible = ConnectionState;
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// This method merely formats the time axis label based on the currently selected unit.
        /// It constructs and returns a title.
        /// </summary>
        /// <param name="TimeUnits">string</param>
        /// <returns>Time axis title based on the number of data point combined with the data point unit type.</returns> 
        private string GetTimeTiltle(string TimeUnits)
        {
            // For example, "ms" yields "Time [1 unit = ms]".
            return TimeAxisTitlePrefix + string.Format(" [1 unit = {0}]", TimeUnits);
        }
        /// <summary>
        /// Digests the current and voltage data lists and adds them to the plot
        /// <para>It also redraws the plot</para>
        /// </summary>
        public void UpdateChart(int TimePerDevision)
        {
            // When GetAccess returns false, the whole update is skipped with no redraw.
            // ReleaseAccess is called only on the branch that obtained access, so each successful
            // GetAccess is paired with exactly one release.
            if (_chartRepository.GetAccess())
            {
                lock (PlotModel.SyncRoot)
                {
                    #region Loops for each series in the chart
                    //Add plot for measured voltage
                    if (IsMesauredVoltageVisible)
                    {
                        UpdateLine(MeasuredVoltageAxisTitle, _chartRepository.MeasuredVoltageList, TimePerDevision);
                    }
                    //Add plot for programmed voltage
                    if (IsProgrammedVoltageVisible)
                    {
                        UpdateLine(ProgrammedVoltageAxisTitle, _chartRepository.ProgrammedVoltageList, TimePerDevision);
                    }
                    //Add plot for measured current
                    if (IsMesauredCurrentVisible)
                    {
                        UpdateLine(MeasuredCurrentAxisTitle, _chartRepository.MeasuredCurrentList, TimePerDevision);
                    }
                    //Add plot for programmed current
                    if (IsProgrammedCurrentVisible)
                    {
                        UpdateLine(ProgrammedCurrentAxisTitle, _chartRepository.ProgrammedCurrentList, TimePerDevision);
                    }
                    #endregion
                }
                PlotModel.InvalidatePlot(true);
                _chartRepository.ReleaseAccess();
            }
        }
        /// <summary>
        /// Replaces the named series' points. Each x is the time elapsed since the first sample in
        /// milliseconds divided by TimePerDevision, so x is in divisions; each y is the sample
        /// value in Item1. Example: samples at t0 and t0+250 ms with TimePerDevision 100 give x
        /// values 0 and 2.5. The select body runs per element, so an empty list yields no points
        /// and never reads list[0]. A TimePerDevision of 0 gives infinite or NaN x values.
        /// </summary>
        void UpdateLine(string seriesName, System.Collections.Generic.IReadOnlyList<Tuple<double, DateTime>> list, int TimePerDevision)
        {
            ClearSeries(seriesName);
            // ToList builds the complete point list before it is handed over, so the query is
            // evaluated once while the repository access is still held.
            AddSeriesPoints((from i in list select new DataPoint((i.Item2 - list[0].Item2).TotalMilliseconds / (double)TimePerDevision, i.Item1)).ToList(), seriesName);
        }
        /// <summary>
        /// When checbox check or unchecked this method sets visibility and series state 
        /// </summary>
        /// <param name="IsMesauredVoltageVisible"> Check measured voltage box</param>
        /// <param name="IsMesauredCurrentVisible"> Check measured current box </param>
        /// <param name="IsProgrammedVoltageVisible"> Check programmed voltage box </param>
        /// <param name="IsProgrammedCurrentVisible"> Check programmed current box</param>
        public void SeriesSelectionVisibility(bool IsMesauredVoltageVisible, bool IsMesauredCurrentVisible, bool IsProgrammedVoltageVisible, bool IsProgrammedCurrentVisible)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var serie in PlotModel.Series)
                {
                    // Series are matched by title, and any other series are left unchanged. A flag
                    // is stored only when a series with that title exists. The parameters shadow
                    // the fields, which is why the assignments use this.
                    switch (serie.Title)
                    {
                        case MeasuredVoltageAxisTitle:
                            {
                                // RenderInLegend and IsVisible move together, so a hidden series
                                // also disappears from the legend.
                                serie.RenderInLegend = IsMesauredVoltageVisible;
                                serie.IsVisible = IsMesauredVoltageVisible;
                                this.IsMesauredVoltageVisible = IsMesauredVoltageVisible;
                                break;
                            }
                        case MeasuredCurrentAxisTitle:
                            {
                                serie.RenderInLegend = IsMesauredCurrentVisible;
                                serie.IsVisible = IsMesauredCurrentVisible;
                                this.IsMesauredCurrentVisible = IsMesauredCurrentVisible;
                                break;
                            }
                        case ProgrammedVoltageAxisTitle:
                            {
                                serie.RenderInLegend = IsProgrammedVoltageVisible;
                                serie.IsVisible = IsProgrammedVoltageVisible;
                                this.IsProgrammedVoltageVisible = IsProgrammedVoltageVisible;
                                break;
                            }
                        case ProgrammedCurrentAxisTitle:
                            {
                                serie.RenderInLegend = IsProgrammedCurrentVisible;
                                serie.IsVisible = IsProgrammedCurrentVisible;
                                this.IsProgrammedCurrentVisible = IsProgrammedCurrentVisible;
                                break;
                            }
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Only updates the repository: it stores the new time per division and then asks the
        /// repository to refill the current and voltage lines. The plot itself is not touched; the
        /// new scale shows on the next UpdateChart call, which must receive the same
        /// TimePerDevision for the x values to match.
        /// </summary>
        public void UpdateTimePerDivision(int TimePerDevision)
        {
            _chartRepository.UpdateTimePerDivision(TimePerDevision);
            _chartRepository.ClearAndFillCurrentlines();
            _chartRepository.ClearAndFillVoltagelines();
        }
        
        /// <summary>
        /// All four flags start true, so every series is refreshed by UpdateChart until a check box
        /// is cleared through SeriesSelectionVisibility.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            IsMesauredVoltageVisible = true;
            IsMesauredCurrentVisible = true;
            IsProgrammedVoltageVisible = true;
            IsProgrammedCurrentVisible = true;
            SatckTrackerState(false);
        }
    }
}
