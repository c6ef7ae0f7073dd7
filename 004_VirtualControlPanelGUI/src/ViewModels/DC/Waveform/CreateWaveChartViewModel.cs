/*
 * Draws a single waveform line on an OxyPlot chart that has a left value axis and a bottom time
 * axis. Initialize replaces the plotted points on the UI dispatcher, thinning inputs longer than
 * MaxPoints, and then either resets the vertical maximum or auto-zooms. IsVoltage, IsCurrent and
 * Rated write directly to the left axis under the plot's SyncRoot lock. For that reason
 * InitializeViewModel builds the plot model first and then re-runs the title setters.
 */
using OxyPlot.Axes;
using System;
using System.Linq;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Waveform
{
    internal class CreateWaveChartViewModel : BaseChartViewModel
    {
        /// <summary>
        /// Serves as the key of both axes, the title of the series, and the series key passed to
        /// AddSeriesPoints and ClearSeries.
        /// </summary>
        private const string WaveKey = "Wave";
        private const string WaveTitle = "Wave";
        private const string VoltageTitle = "Voltage [V]";
        private const string CurrentTitle = "Current [A]";
        private const string TimeTitle = "Time [ms]";
        private const int MaxPoints = 10000;

        public CreateWaveChartViewModel()
        {
        }

        private bool isVoltage;
        /// <summary>
        /// Setting this to false switches the title to Current even when IsCurrent is also false,
        /// because both setters share one axis title and the last write wins.
        /// </summary>
        public bool IsVoltage
        {
            get => isVoltage;
            set
            {
                isVoltage = value;
                if (value)
                    SetTitle(VoltageTitle);
                else
                    SetTitle(CurrentTitle);
            }
        }

        private bool isCurrent;
        public bool IsCurrent
        {
            get => isCurrent;
            set
            {
                isCurrent = value;
                if (value)
                    SetTitle(CurrentTitle);
                else
                    SetTitle(VoltageTitle);
            }
        }

        private double rated;
        /// <summary>
        /// The value becomes the fixed upper limit of every left axis.
        /// </summary>
        public double Rated
        {
            get => rated;
            set
            {
                rated = value;
                ChangeMaximum(value);
            }
        }

        /// <summary>
        /// Load data
        /// </summary>
        /// <param name="line"></param>
        public void Initialize(System.Collections.Generic.IEnumerable<WaveformPoint> line)
        {
            SynchronizeDispatcher.InvokeDispatcher(delegate
            {
                ClearChart();
                var data1 = new System.Collections.Generic.List<WaveformPoint>();
                if (line.Count() > MaxPoints)
                {
                    int Count = line.Count();
                    // The thinning interval is Count / MaxPoints, rounded up.
                    // For 15000 points that gives 15000 / 10000 = 1.5, so 2: every 2nd
                    // point is kept, 7500 in total. For 30000 points it gives 3,
                    // keeping 10000, so the result never exceeds MaxPoints.
                    double ceil = (double)Count / MaxPoints;
                    int interval = (int)Math.Ceiling(ceil);
                    int index = 0;
                    foreach (WaveformPoint point in line)
                    {
                        // Index is incremented before the test, so the points kept are at
                        // positions interval, 2×interval and so on. With an interval of 2, the
                        // 2nd, 4th and 6th points are kept and the first point is dropped.
                        index++;
                        if (index % interval == 0)
                            data1.Add(point);
                    }
                }
                else
                    data1.AddRange(line);

                var points1 = new System.Collections.Generic.List<OxyPlot.DataPoint>();
                foreach (WaveformPoint item in data1)
                    points1.Add(new OxyPlot.DataPoint(item.Time, item.Value));
                AddSeriesPoints(points1, WaveKey);
                // An empty line resets the maximum to NaN, which OxyPlot treats as automatic, so a
                // Rated limit no longer applies.
                if (points1.Count == 0)
                    ChangeMaximum(double.NaN);
                else
                    AutoZoom();
            });
        }

        /// <summary>
        /// Rebuilds the axes and the series from scratch after the base setup. Both axes have
        /// zooming disabled and an AbsoluteMinimum of 0, so neither can be panned below zero.
        /// </summary>
        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();
            PlotModel.Axes.Clear();
            PlotModel.Series.Clear();
            PlotModel.LegendPosition = OxyPlot.LegendPosition.LeftBottom;
            PlotModel.LegendPlacement = OxyPlot.LegendPlacement.Inside;
            PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Left,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = WaveKey
            });
            PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Bottom,
                Title = TimeTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = WaveKey
            });
            var line1 = new OxyPlot.Series.LineSeries()
            {
                Title = WaveKey,
                YAxisKey = WaveKey,
                Color = BlueLineColor,
                LineStyle = OxyPlot.LineStyle.Solid
            };
            PlotModel.Series.Add(line1);
        }

        private void ChangeMaximum(double max)
        {
            // The lock guards the axes against concurrent reads by the renderer. InvalidatePlot
            // runs after the lock is released and triggers a redraw that picks up the change.
            lock (PlotModel.SyncRoot)
            {
                foreach (Axis axis in PlotModel.Axes)
                {
                    if (axis.Position == AxisPosition.Left)
                        axis.Maximum = max;
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        private void SetTitle(string Title)
        {
            lock (PlotModel.SyncRoot)
            {
                // Only the first left axis gets the title, whereas ChangeMaximum updates every
                // left axis.
                foreach (Axis axis in PlotModel.Axes)
                {
                    if (axis.Position == AxisPosition.Left)
                    {
                        axis.Title = Title;
                        break;
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        public void ClearChart()
        {
            // Only the wave series is cleared; axis titles and limits stay as they are.
            ClearSeries(WaveKey);
        }

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // Initialize chart
            InitializePlotModel();
            // These self-assignments re-run the setters so the title lands on the newly built left
            // axis. IsCurrent runs last, so when both flags are false the title is Voltage, and
            // when both are true it is Current.
            IsVoltage = IsVoltage;
            IsCurrent = IsCurrent;
            ShowGird(true);
        }
    }
}
