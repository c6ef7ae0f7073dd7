/*
 * Draws a static sequencer chart: one solid line series on a left parameter axis and a bottom time
 * axis, with zooming turned off and the legend hidden. The setters find their target under the
 * PlotModel.SyncRoot lock, change it, and then call InvalidatePlot(true) after the lock is
 * released. AddPoints converts the incoming points into OxyPlot DataPoints and hands them to the
 * base class under the series tag. InitializePlotModel creates the tagged series, so every lookup
 * by that tag depends on it having run.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Models.Sequencer;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.Sequencer
{
    internal class SequencerChartViewModel : BaseChartViewModel
    {
        /// <summary>
        /// Identifies the one line series that InitializePlotModel creates. SetSeriesTitle and
        /// AddPoints find that series through this tag, not through its title, so a series title
        /// can change freely.
        /// </summary>
        const string StaticSequencerTag = "StaticSequencer";

        const string TimeAxisTitle = "Time [sec]";

        public SequencerChartViewModel() : base() { }

        /// <summary>
        /// Retitles only the first LineSeries whose Tag is a string equal to StaticSequencerTag,
        /// then stops searching. If no series carries the tag, nothing changes, but the plot is
        /// still invalidated.
        /// </summary>
        public void SetSeriesTitle(string Title)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var s in PlotModel.Series)
                {
                    if (s is LineSeries series)
                    {
                        if (series.Tag is string tag)
                        {
                            if (tag == StaticSequencerTag)
                            {
                                series.Title = Title;
                                break;
                            }
                        }
                    }
                }
            }

            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Retitles the first LinearAxis found at the bottom position, which InitializePlotModel
        /// creates with TimeAxisTitle. Axes of other types, or at other positions, are skipped.
        /// </summary>
        public void SetTimeAxisTitle(string Title)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var s in PlotModel.Axes)
                {
                    if (s is LinearAxis axis)
                    {
                        if (axis.Position == AxisPosition.Bottom)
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
        /// Same search as SetTimeAxisTitle, but for the left axis, whose title is left unset at
        /// creation.
        /// </summary>
        public void SetParameterAxisTitle(string Title)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var s in PlotModel.Axes)
                {
                    if (s is LinearAxis axis)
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

        public void Clear()
        {
            ClearAllPoints();
        }

        /// <summary>
        /// A null or empty sequence is ignored. Otherwise each ChartPoint's X and Y become a
        /// DataPoint, and the points are appended to the tagged series through AddTagPoints.
        /// Count() enumerates the input, so the sequence is walked more than once.
        /// </summary>
        public void AddPoints(IEnumerable<ChartPoint> Points)
        {
            if (Points != null && Points.Count() > 0)
            {
                var ConvertedPoints = Points.Select(point => new DataPoint(point.X, point.Y));
                if (ConvertedPoints != null && ConvertedPoints.Count() > 0)
                {
                    AddTagPoints(ConvertedPoints, StaticSequencerTag);
                }
            }
        }

        /// <summary>
        /// The base setup runs first, and then this chart's axes and series are added to the
        /// PlotModel it prepares.
        /// </summary>
        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();

            PlotModel.IsLegendVisible = false;

            // The parameter axis has AbsoluteMinimum 0, so panning cannot show values below zero.
            PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Left,
                AbsoluteMinimum = 0,
                FontSize = 14
            });

            PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Bottom,
                Title = TimeAxisTitle,
                FontSize = 14
            });

            // The Tag set here is what SetSeriesTitle and AddPoints match on.
            PlotModel.Series.Add(new LineSeries()
            {
                LineStyle = LineStyle.Solid,
                Tag = StaticSequencerTag,
                Color = BlueLineColor
            });

            ShowGird(true);
        }
    }
}
