/*
 * Lays out waveform segments end to end on one time axis, with each segment drawn as its own
 * colored line series in the plot model. AddLine appends a segment and Insert splices one in,
 * offsetting its times by the end of the series before it; Insert also shifts later series right
 * by the new segment's duration, and RemoveLine shifts them back left. Neighboring series are
 * joined by a pair of joint points at the average of their facing values, which are removed before
 * the neighbors change and rebuilt afterwards. An optional initial value is kept as an extra point
 * at time 0 on the first series, with NaN in the field meaning none is set. The public methods
 * change the series under the plot model's sync lock and then request a redraw.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Models.Waveform;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Waveform
{
    internal class TotalWaveformChartViewModel : BaseChartViewModel
    {
        /// <summary>
        /// Key given to both axes and used as every series' YAxisKey.
        /// </summary>
        private const string ChartKey = "TotalWaveform";

        private const string TimeTitle = "Time [ms]";

        private const string ParameterTitle = "Parameter";

        /// <summary>
        /// Line colors are cycled by series position: with four entries, series 4 wraps back to the
        /// first color and series 5 gets the second.
        /// </summary>
        private readonly List<OxyColor> Colors = new List<OxyColor>()
        {
            GreenLineColor,
            OrangeLineColor,
            RedLineColor,
            BlueLineColor,
        };

        /// <summary>
        /// Value drawn as an extra point at time 0 at the front of the first series. NaN means no
        /// value is set, and every check uses double.IsNaN because NaN never equals itself.
        /// </summary>
        private double InitialValue = double.NaN;

        public TotalWaveformChartViewModel()
        {
            
        }

        /// <summary>
        /// Shifts each raw sample right by offSet, so a segment whose times start at 0 begins where
        /// the previous segment ends; for example, offset 20 turns a sample at time 5 into X 25.
        /// </summary>
        private IEnumerable<DataPoint> CreatePoints(IEnumerable<WaveformPoint> series, double offSet)
        {
            var points = new List<DataPoint>();
            foreach(var point in series)
            {
                points.Add(new DataPoint(offSet + point.Time, point.Value));
            }
            return points;
        }

        /// <summary>
        /// Accepts only positions 0 through Series.Count - 1, so callers can pass index - 1 or
        /// index + 1 at the chart's ends and get a no-op instead of an exception.
        /// </summary>
        private bool IsIndexValid(int index)
        {
            if (index < 0)
                return false;
            if (PlotModel.Series.Count() - 1 < index)
                return false;
            return true;
        }

        /// <summary>
        /// Returns null for an out-of-range index or a series that is not a LineSeries, which makes
        /// AddMiddlePoint and RemoveMiddlePoint skip the joint at either end of the chart.
        /// </summary>
        private DataPoint? GetLastPointOfSeries(int seriesIndex)
        {
            if (IsIndexValid(seriesIndex))
            {
                if (PlotModel.Series[seriesIndex] is LineSeries series)
                {
                    return series.Points.LastOrDefault();
                }
            }
            return null;
        }
        private DataPoint? GetFirstPointOfSeries(int seriesIndex)
        {
            if (IsIndexValid(seriesIndex))
            {
                if (PlotModel.Series[seriesIndex] is LineSeries series)
                {
                    return series.Points.FirstOrDefault();
                }
            }
            return null;
        }
        /// <summary>
        /// Start time for a segment placed after this series: the X of its last point, which is the
        /// joint point when one exists. Returns 0 when the index is out of range, so an insert at
        /// position 0 starts at time 0.
        /// </summary>
        private double GetOffset(int index)
        {
            if (IsIndexValid(index))
            {
                if (PlotModel.Series[index] is LineSeries series)
                {
                    var point = series.Points.LastOrDefault();
                    return point.X;
                }
            }
            return 0;
        }
        private OxyColor GetColor(int index)
        {
            return Colors[index % Colors.Count];
        }
        /// <summary>
        /// Picks the color from the current series count, which is the position the series would
        /// take if appended; Insert corrects this afterwards through UpdateLineColors.
        /// </summary>
        private LineSeries CreateSeries(IEnumerable<DataPoint> points)
        {
            var lineSeries = new LineSeries()
            {
                LineStyle = LineStyle.Solid,
                Title = ParameterTitle,
                YAxisKey = ChartKey,
                Color = GetColor(PlotModel.Series.Count),
            };
            lineSeries.Points.AddRange(points);
            return lineSeries;
        }
        /// <summary>
        /// Keeps the own point's X and averages both Y values; for example, own (10, 2) and facing
        /// (10.5, 6) give (10, 4), so both sides of a joint meet at the same height.
        /// </summary>
        private DataPoint CreateMiddlePoint(DataPoint ownPoint, DataPoint facingPoint)
        {
            var y = (ownPoint.Y + facingPoint.Y) / 2;
            return new DataPoint(ownPoint.X, y);
        }
        private void AddLastPoint(int index, DataPoint point)
        {
            if (IsIndexValid(index))
            {
                if (PlotModel.Series[index] is LineSeries series)
                {
                    series.Points.Add(point);
                }
            }
        }
        private void RemoveLastPoint(int index)
        {
            if(IsIndexValid(index))
            {
                if (PlotModel.Series[index] is LineSeries series)
                {
                    series.Points.RemoveAt(series.Points.Count() - 1);
                }
            }
        }
        private void AddFirstPoint(int index, DataPoint point)
        {
            if (IsIndexValid(index))
            {
                if (PlotModel.Series[index] is LineSeries series)
                {
                    series.Points.Insert(0, point);
                }
            }
        }

        private void RemoveFirstPoint(int index)
        {
            if (IsIndexValid(index))
            {
                if (PlotModel.Series[index] is LineSeries series)
                {
                    series.Points.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// Builds the joint between two adjacent series: the left one gains a trailing point at its
        /// own last X and the right one a leading point at its own first X, both at the average Y.
        /// Both series must exist, so nothing is added at either end of the chart.
        /// </summary>
        private void AddMiddlePoint(int leftIndex, int rightIndex)
        {
            var leftPoint = GetLastPointOfSeries(leftIndex);
            var rightPoint = GetFirstPointOfSeries(rightIndex);
            if(leftPoint.HasValue && rightPoint.HasValue)
            {
                AddLastPoint(leftIndex, CreateMiddlePoint(leftPoint.Value, rightPoint.Value));
                AddFirstPoint(rightIndex, CreateMiddlePoint(rightPoint.Value, leftPoint.Value));
            }
        }
        /// <summary>
        /// Undoes AddMiddlePoint by dropping the left series' last point and the right series'
        /// first point. It assumes those are the joint points, so it must run before anything else
        /// changes the ends of these two series.
        /// </summary>
        private void RemoveMiddlePoint(int leftIndex, int rightIndex)
        {
            var leftPoint = GetLastPointOfSeries(leftIndex);
            var rightPoint = GetFirstPointOfSeries(rightIndex);
            if (leftPoint.HasValue && rightPoint.HasValue)
            {
                RemoveLastPoint(leftIndex);
                RemoveFirstPoint(rightIndex);
            }
        }
        private void AddSeries(int index, LineSeries series)
        {
            PlotModel.Series.Insert(index, series);
        }
        /// <summary>
        /// Span from the first to the last X; for example, points at 20 and 35 give 15, which is
        /// how far the later segments move to make room.
        /// </summary>
        private double MeasureDuration(IEnumerable<DataPoint> points)
        {
            return points.LastOrDefault().X - points.FirstOrDefault().X;
        }
        /// <summary>
        /// Rebuilds the series with every X moved by offset while each Y stays unchanged.
        /// </summary>
        private void ShiftSeries(int insertIndex, double offset)
        {
            if(IsIndexValid(insertIndex))
            {
                if(PlotModel.Series[insertIndex] is LineSeries series)
                {
                    var points = new List<DataPoint>();
                    foreach(var point in series.Points)
                    {
                        points.Add(new DataPoint(point.X + offset, point.Y));
                    }
                    series.Points.Clear();
                    series.Points.AddRange(points);
                }
            }
        }
        private void ShiftChartRight(int fromIndex, double offset)
        {
            for (int i = fromIndex; i < PlotModel.Series.Count(); i++)
            {
                ShiftSeries(i, offset);
            }
        }

        /// <summary>
        /// Reassigns colors from each series' current position, so neighbors keep the cycle order
        /// after an insert or removal.
        /// </summary>
        private void UpdateLineColors()
        {
            for(int i = 0; i < PlotModel.Series.Count(); i++)
            {
                if (PlotModel.Series[i] is LineSeries series)
                {
                    series.Color = Colors[i % Colors.Count];
                }
            }
        }
        /// <summary>
        /// The order of steps matters: the offset is read before the old joint is removed, the old
        /// joint between insertIndex - 1 and insertIndex goes before the new series separates them,
        /// later series are shifted by the new duration, and only then are the joints on both sides
        /// rebuilt. For example, with A spanning 0..10 and B spanning 10..20, inserting a 5-long C
        /// at 1 places C at 10..15, moves B to 15..25, then joins A to C and C to B.
        /// </summary>
        public void Insert(IEnumerable<WaveformPoint> line, int insertIndex)
        {
            lock (PlotModel.SyncRoot)
            {
                var offSet = GetOffset(insertIndex - 1);
                var points = CreatePoints(line, offSet);
                RemoveMiddlePoint(insertIndex - 1, insertIndex);
                AddSeries(insertIndex, CreateSeries(points));
                // Starts after the new series, which is already at its final times.
                ShiftChartRight(insertIndex + 1, MeasureDuration(points));
                AddMiddlePoint(insertIndex - 1, insertIndex);
                AddMiddlePoint(insertIndex, insertIndex + 1);
                UpdateLineColors();
            }
            PlotModel.InvalidatePlot(true);
        }
        /// <summary>
        /// Forgets the initial value as well, so lines added later start without the point at time
        /// 0.
        /// </summary>
        public void ClearAll()
        {
            InitialValue = double.NaN;
            lock (PlotModel.SyncRoot)
            {
                PlotModel.Series.Clear();
            }
            PlotModel.InvalidatePlot(true);
        }
        /// <summary>
        /// With one series or none, everything is cleared. Otherwise later series move left by the
        /// removed segment's span, the joint points that touched it are dropped, and when it sat
        /// between two series a new joint is built from their exposed ends. The index must be in
        /// range, because the casts and indexing here are unchecked.
        /// </summary>
        public void RemoveLine(int index)
        {
            lock (PlotModel.SyncRoot)
            {
                if (PlotModel.Series.Count() <= 1)
                {
                    PlotModel.Series.Clear();
                }
                else
                {
                    var seriesToRemove = (LineSeries)PlotModel.Series[index];
                    // Measured over all stored points, including any joint or initial-value point
                    // at either end; for example, a span of 10..25 moves every later point left by
                    // 15.
                    var duration = seriesToRemove.Points[seriesToRemove.Points.Count() - 1].X - seriesToRemove.Points[0].X;
                    for (int i = index + 1; i < PlotModel.Series.Count(); i++)
                    {
                        var series = (LineSeries)PlotModel.Series[i];
                        for (int j = 0; j < series.Points.Count(); j++)
                        {
                            var point = series.Points[j];
                            series.Points[j] = new DataPoint(point.X - duration, point.Y);
                        }
                    }
                    // Checked before RemoveAt, so Count - 1 still names the removed series; as the
                    // last series, only its left neighbor holds a joint point to drop.
                    if (index == PlotModel.Series.Count() - 1)
                    {
                        var leftSeries = (LineSeries)PlotModel.Series[index - 1];
                        leftSeries.Points.RemoveAt(leftSeries.Points.Count - 1);
                    }
                    else if (index == 0)
                    {
                        var rightSeries = (LineSeries)PlotModel.Series[index + 1];
                        rightSeries.Points.RemoveAt(0);
                    }
                    else
                    {
                        var leftSeries = (LineSeries)PlotModel.Series[index - 1];
                        var rightSeries = (LineSeries)PlotModel.Series[index + 1];
                        leftSeries.Points.RemoveAt(leftSeries.Points.Count - 1);
                        rightSeries.Points.RemoveAt(0);
                        // The neighbors' ends are read after the shift, so the new joint uses the
                        // right series' moved X, and both new points take the same average Y.
                        var leftPoint = leftSeries.Points.LastOrDefault();
                        var rightPoint = rightSeries.Points.FirstOrDefault();
                        var centerY = (leftPoint.Y + rightPoint.Y) / 2;
                        var newCenterPointOnLeft = new DataPoint(leftPoint.X, centerY);
                        leftSeries.Points.Add(newCenterPointOnLeft);
                        var newCenterPointOnRight = new DataPoint(rightPoint.X, centerY);
                        rightSeries.Points.Insert(0, newCenterPointOnRight);
                    }
                    PlotModel.Series.RemoveAt(index);
                    // Removing the first series takes the initial-value point with it, so the
                    // point is added again to the new first series. The field is passed as the
                    // argument before SetInitialValue clears it, so the value survives.
                    if (index == 0)
                    {
                        if (PlotModel.Series.Count > 0 && !double.IsNaN(InitialValue))
                        {
                            SetInitialValue(InitialValue);
                        }
                    }
                }
                UpdateLineColors();
            }
            PlotModel.InvalidatePlot(true);
        }
        /// <summary>
        /// Removes any previous initial-value point first, then puts (0, value) at the front of the
        /// first series unless its first point is already exactly that. With no series or an empty
        /// one, only the field is stored, and AddLine applies it when the first series arrives. The
        /// lock is reentrant, so calls from inside AddLine or RemoveLine do not block.
        /// </summary>
        public void SetInitialValue(double InitialValue)
        {
            ClearInitialValue();
            lock (PlotModel.SyncRoot)
            {
                this.InitialValue = InitialValue;
                if (PlotModel.Series.Count() > 0)
                {
                    var series = (LineSeries)PlotModel.Series[0];
                    if (series.Points.Count > 0)
                    {
                        var firstPoint = series.Points.FirstOrDefault();
                        if (firstPoint.X != 0 || firstPoint.Y != InitialValue)
                        {
                            series.Points.Insert(0, new DataPoint(0, this.InitialValue));
                        }
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }
        /// <summary>
        /// Removes the first point of the first series only when it is exactly (0, InitialValue),
        /// so a real sample is left in place. Once a value was set, the field is reset to NaN
        /// either way.
        /// </summary>
        public void ClearInitialValue()
        {
            if (!double.IsNaN(InitialValue))
            {
                lock (PlotModel.SyncRoot)
                {
                    if (PlotModel.Series.Count() > 0)
                    {
                        var series = (LineSeries)PlotModel.Series[0];
                        if (series.Points.Count > 0)
                        {
                            var firstPoint = series.Points.FirstOrDefault();
                            if (firstPoint.X == 0 && firstPoint.Y == InitialValue)
                            {
                                series.Points.RemoveAt(0);
                            }
                        }
                    }
                }
                PlotModel.InvalidatePlot(true);
                InitialValue = double.NaN;
            }
        }
        /// <summary>
        /// Titles only the first left-positioned linear axis found, which InitializePlotModel
        /// creates as the parameter axis.
        /// </summary>
        public void SetParameterAxisTitle(string Title)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var item in PlotModel.Axes)
                {
                    if (item is LinearAxis axis)
                    {
                        if (axis.Position == AxisPosition.Left)
                        {
                            axis.Title = Title;
                            break;
                        }
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }
        /// <summary>
        /// Appends a segment after the last series, offsetting its times by that series' last X.
        /// When a previous series exists, the joint is built before the samples are added, so the
        /// new series' leading joint point comes before its samples. NaN in lastPoint marks that
        /// there was no previous series.
        /// </summary>
        public void AddLine(IEnumerable<WaveformPoint> line)
        {
            lock (PlotModel.SyncRoot)
            {
                double offset = 0;

                var lastPoint = new DataPoint(double.NaN, double.NaN);

                if (PlotModel.Series.LastOrDefault() is LineSeries lastSeries)
                {
                    var lastSeriesLastPoint = lastSeries.Points.LastOrDefault();
                    lastPoint = lastSeriesLastPoint;
                    offset = lastSeriesLastPoint.X;
                }

                var points = new List<DataPoint>();
                foreach (var Point in line)
                {
                    points.Add(new DataPoint(Point.Time + offset, Point.Value));
                }
                var insertIndex = PlotModel.Series.Count;
                var lineSeries = new LineSeries()
                {
                    LineStyle = LineStyle.Solid,
                    Title = ParameterTitle,
                    YAxisKey = ChartKey,
                    Color = Colors[insertIndex % Colors.Count]
                };
                if (!double.IsNaN(lastPoint.X) && !double.IsNaN(lastPoint.Y))
                {
                    var firstPoint = points.FirstOrDefault();
                    var centerY = (firstPoint.Y + lastPoint.Y) / 2;
                    var newCenterPointOnLeft = new DataPoint(firstPoint.X, centerY);
                    lineSeries.Points.Add(newCenterPointOnLeft);
                    if(PlotModel.Series.LastOrDefault() is LineSeries lastSerie)
                    {
                        var newCenterPointOnRight = new DataPoint(lastPoint.X, centerY);
                        lastSerie.Points.Add(newCenterPointOnRight);
                    }
                }
                lineSeries.Points.AddRange(points);
                PlotModel.Series.Add(lineSeries);
                // The initial value belongs on the chart's first series, so a value set while the
                // chart was empty is applied now.
                if (PlotModel.Series.Count == 1)
                {
                    if (!double.IsNaN(InitialValue))
                    {
                        SetInitialValue(InitialValue);
                    }
                }
                UpdateLineColors();
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Resets the initial value and rebuilds the axes: a left parameter axis that cannot go
        /// below 0 and a bottom time axis, both with zoom disabled.
        /// </summary>
        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();
            InitialValue = double.NaN;
            PlotModel.Axes.Clear();
            PlotModel.Series.Clear();
            PlotModel.IsLegendVisible = false;
            PlotModel.Axes.Add(new LinearAxis
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Left,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = ChartKey,
                Tag = ChartKey
            });
            PlotModel.Axes.Add(new LinearAxis
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Bottom,
                Title = TimeTitle,
                FontSize = 14,
                Key = ChartKey,
            });
            ExdendTitleSpace(8);
            ShowGird(true);
        }
    }
}
