/*
 * Base for view models that own an OxyPlot chart. It lazily creates the plot model and colors it
 * from the app theme color. It offers derived classes helpers for zoom, grid, legend, tracker,
 * bitmap export and series points. Model changes are made under PlotModel.SyncRoot and then
 * followed by InvalidatePlot(true), so the view redraws. Construction runs the virtual
 * InitializePlotModel, installs a tracker-enabled controller and applies the theme. Later theme
 * changes arrive through FireOnThemesChangedEvent. Series are found by Title or Tag, and the point
 * helpers assume the match is a LineSeries.
 */
using ControlzEx.Theming;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using VirtualControlPanel.CrossPlatform.Models.ChartSelection;
using VirtualControlPanel.CrossPlatform.Plots.Tracker;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.Services.AppSetting;

namespace VirtualControlPanel.GUI.ViewModels.Base
{
    internal abstract class BaseChartViewModel : BaseViewModel
    {
        #region Fields
        protected const int DefaultSpace = 8;
        protected const int RoundNumberDigits = 7;
        protected const int ChartForgroundFontSize = 14;
        private const int ImageHeight = 600;
        private const int ImageWidth = 800;
        /// <summary>
        /// Tracker created by the most recent right mouse press, kept so HideTracker and
        /// SatckTrackerState(false) can close it; null when there is none.
        /// </summary>
        private StaysOpenTrackerManipulator staysOpenTracker;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializePlotModel is virtual, so a derived override runs before the derived
        /// constructor body; the theme is applied again afterwards so axes added there get gridline
        /// colors.
        /// </summary>
        public BaseChartViewModel()
        {
            InitializePlotModel();
            SatckTrackerState(true);
            byte[] BckCol = AppPreference.GetCurrentThemeColor();
            SetChartTheme(BckCol);
        }
        #endregion

        #region Properties
        private PlotModel plotModel;
        public PlotModel PlotModel
        {
            get
            {
                if (this.plotModel == null)
                {
                    this.plotModel = new VirtualControlPanel.CrossPlatform.Plots.ViewResolvingPlotModel();
                }

                return this.plotModel;
            }
        }

        private PlotController customPlotController;
        /// <summary>
        /// SatckTrackerState replaces this whole controller, and the change notification makes the
        /// bound view pick up the new mouse bindings.
        /// </summary>
        public PlotController CustomPlotController
        {
            get { return customPlotController; }
            set
            {
                customPlotController = value;
                OnPropertyChanged(nameof(CustomPlotController));
            }
        }

        private Visibility chartVisibility;
        public Visibility ChartVisibility
        {
            get
            {
                return chartVisibility;
            }

            set
            {
                chartVisibility = value;
                OnPropertyChanged(nameof(ChartVisibility));
            }
        }

        /// <summary>
        /// Static with setters, so changing one of these colors affects every chart view model.
        /// </summary>
        protected static OxyColor GreenLineColor { get; set; } = OxyColor.FromRgb(78, 154, 6);
        protected static OxyColor OrangeLineColor { get; set; } = OxyColor.FromRgb(249, 200, 66);
        protected static OxyColor RedLineColor { get; set; } = OxyColor.FromRgb(204, 0, 0);
        protected static OxyColor BlueLineColor { get; set; } = OxyColor.FromRgb(15, 155, 248);
        /// <summary>
        /// GreyColor1 is a translucent mid grey for dark or unknown themes, and GreyColor2 is an
        /// opaque light grey for the light theme; see GetGreyColor.
        /// </summary>
        protected static OxyColor GreyColor1 { get; set; } = OxyColor.FromArgb(191,126,126,126);
        protected static OxyColor GreyColor2 { get; set; } = OxyColor.FromRgb(216, 216, 216);
        private const string DarkThemeName = "Dark";
        private const string LightThemeName = "Light";
        #endregion
         
        #region Public methods
        public void SetLegendVisibility(bool IsVisible)
        {
            // The model is changed under SyncRoot, and InvalidatePlot(true) runs after the lock is
            // released to redraw with updated data.
            lock (PlotModel.SyncRoot)
            {
                this.PlotModel.IsLegendVisible = IsVisible;
            }
            this.PlotModel.InvalidatePlot(true);
        }

        public bool GetLegendVisibility()
        {
            bool isVisible;
            lock (PlotModel.SyncRoot)
            {
                isVisible = this.PlotModel.IsLegendVisible;
            }
            return isVisible;
        }

        public void IsChartVisible(bool IsVisibile)
        {
            if (IsVisibile == true)
            {
                this.ChartVisibility = Visibility.Visible;
            }
            else
            {
                this.ChartVisibility = Visibility.Collapsed;
            }

        }

        public void AutoZoom()
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var item in PlotModel.Axes)
                {
                    // NaN bounds make OxyPlot range each non-bottom axis from its data, while the
                    // bottom axis keeps its range; ResetAllAxes then drops user zoom and pan.
                    if(item.Position != AxisPosition.Bottom)
                    {
                        item.Maximum = item.Minimum = double.NaN;
                    }
                }
                PlotModel.ResetAllAxes();
            }
            PlotModel.InvalidatePlot(true);
        }

        public void ResetZoom()
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var item in PlotModel.Axes)
                {
                    // Vertical axes span 0 to their AbsoluteMaximum, e.g. 0..100 for
                    // AbsoluteMaximum 100, whatever the data; other axes only lose zoom via
                    // ResetAllAxes.
                    if (item.Position == AxisPosition.Left || item.Position == AxisPosition.Right)
                    {
                        item.Maximum = item.AbsoluteMaximum;
                        item.Minimum = 0;
                    }
                }
                PlotModel.ResetAllAxes();
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Renders an 800 by 600 bitmap using the chart's own background, so the image keeps the
        /// theme colors.
        /// </summary>
        public BitmapSource CrerateBmpObject()
        {
            var exporter = new OxyPlot.Wpf.PngExporter
            {
                Height = ImageHeight,
                Width = ImageWidth,
                Background = this.PlotModel.Background
            };
            return exporter.ExportToBitmap(PlotModel);
        }

        /// <summary>
        /// Builds a fresh controller on each call. With true, a left press shows a regular tracker
        /// and a right press creates a stays-open tracker. With false, any open stays-open tracker
        /// is hidden and forgotten. The left press keeps the regular tracker, and the right press
        /// is bound to null so it starts no tracker.
        /// </summary>
        public void SatckTrackerState(bool state)
        {
            PlotController plotController = new PlotController();
            if (state)
            {
                plotController.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>(
                (view, controller, args) =>
                controller.AddMouseManipulator(view, new CrossPlatform.Plots.Tracker.RegularTrackerManipulator(view), args)));



                plotController.BindMouseDown(OxyMouseButton.Right, new DelegatePlotCommand<OxyMouseDownEventArgs>(
                (view, controller, args) =>
                {
                    // A later right press replaces this reference, so only the newest tracker can
                    // be hidden.
                    staysOpenTracker = new StaysOpenTrackerManipulator(view);
                    controller.AddMouseManipulator(view, staysOpenTracker , args);
                }));
            }
            else
            {
                
                if(staysOpenTracker != null)
                {
                    staysOpenTracker.HideTracker();
                    staysOpenTracker = null;
                }
                
                plotController.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>(
                (view, controller, args) =>
                controller.AddMouseManipulator(view, new CrossPlatform.Plots.Tracker.RegularTrackerManipulator(view), args)));

                plotController.BindMouseDown(OxyMouseButton.Right, null);
            }
            this.CustomPlotController = plotController;

        }

        /// <summary>
        /// Unlike SatckTrackerState(false), this keeps the reference after hiding.
        /// </summary>
        public void HideTracker()
        {
            if (staysOpenTracker != null)
            {
                staysOpenTracker.HideTracker();
            }
        }

        /// <summary>
        /// The gridline color follows the detected theme, as in SetChartTheme. Hiding sets the
        /// style to None, which also makes SetChartTheme skip those axes later.
        /// </summary>
        public void ShowGird(bool Show)
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (Axis item in PlotModel.Axes)
                {
                    if(item != null)
                    {
                        if(Show)
                        {
                            item.MajorGridlineStyle = LineStyle.Solid;
                            item.MajorGridlineColor = GetGreyColor(ThemeManager.Current.DetectTheme().BaseColorScheme);
                        }
                        else
                        {
                            item.MajorGridlineStyle = LineStyle.None;
                        }
                    }
                }
            }
        }
        #endregion

        #region Protected methods       
        /// <summary>
        /// Empties the point list in place; the series stays in the model.
        /// </summary>
        protected void ClearSeries(string SeriesTitle)
        {
            lock (PlotModel.SyncRoot)
            {
                List<DataPoint> Points = GetSeriesPoints(SeriesTitle);
                Points.Clear();
            }
            PlotModel.InvalidatePlot(true);
        }

        protected void ClearAllPoints()
        {
            lock (PlotModel.SyncRoot)
            {
                foreach (var item in PlotModel.Series)
                {
                    if (item is LineSeries lineSeries)
                    {
                        lineSeries.Points.Clear();
                    }
                }
            }
            PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Appends rather than replaces, so call ClearSeries first to swap the data.
        /// </summary>
        protected void AddSeriesPoints(IEnumerable<DataPoint> NewPoints, string SeriesTitle)
        {
            lock (PlotModel.SyncRoot)
            {
                List<DataPoint> Points = GetSeriesPoints(SeriesTitle);
                Points.AddRange(NewPoints);
            }
            PlotModel.InvalidatePlot(true);
        }

        protected void AddTagPoints(IEnumerable<DataPoint> NewPoints , string SeriesTag)
        {
            lock (PlotModel.SyncRoot)
            {
                List<DataPoint> Points = GetTagPoints(SeriesTag);
                Points.AddRange(NewPoints);
            }
            PlotModel.InvalidatePlot(true);
        }

        protected List<DataPoint> GetSeriesPoints(string SeriesTitle)
        {
            // Returns the live point list of the first series with this Title, so edits change the
            // plotted data directly. With no match, reading Points throws NullReferenceException;
            // a non-LineSeries match throws InvalidCastException.
            LineSeries lineSeries = (LineSeries)this.PlotModel.Series.Where<OxyPlot.Series.Series>(series => series.Title == SeriesTitle).FirstOrDefault();

            return lineSeries.Points;
        }

        protected List<DataPoint> GetTagPoints(string SeriesTag)
        {
            // The object cast makes == a reference comparison, so the Tag must be the same string
            // instance, such as the same literal. The failure cases are the same as in
            // GetSeriesPoints.
            LineSeries lineSeries = (LineSeries)this.PlotModel.Series.Where<OxyPlot.Series.Series>(series => series.Tag == (object)SeriesTag).FirstOrDefault();

            return lineSeries.Points;
        }

        protected void ExdendTitleSpace (double space = DefaultSpace)
        {
            var yAxes = this.PlotModel.Axes.Where<Axis>(axis => axis.Position == AxisPosition.Left || axis.Position == AxisPosition.Right);

            foreach (var item in yAxes)
            {
                item.AxisTitleDistance = space;
            }
        }

        /// <summary>
        /// Only the callback is passed here; the interactive variant also passes IsInteractive
        /// true.
        /// </summary>
        protected MessageOptions GetNonInteractiveMsgOptin(ReceivedMessageCallback callback = null)
        {
            return new MessageOptions(callback);
        }

        protected MessageOptions GetInteractiveMsgOptin(ReceivedMessageCallback callback = null)
        {
            return new MessageOptions(callback , IsInteractive:true);
        }

        /// <summary>
        /// One entry per series in model order, holding its Title and current visibility;
        /// SetChartSelectionModel applies such a list back.
        /// </summary>
        protected IEnumerable<ChartSelectionModel> CreateChartSelectionModel()
        {
            List<ChartSelectionModel> selectionModels = new List<ChartSelectionModel>();
            foreach (var series in this.PlotModel.Series)
            {
                selectionModels.Add(new ChartSelectionModel(series.Title, series.IsVisible));
            }

            return selectionModels;
        }

        protected void SetChartSelectionModel(IEnumerable<ChartSelectionModel> selectionModels)
        {
            foreach (var selectedChart in selectionModels)
            {
                // First throws InvalidOperationException when no series has this Name; with
                // duplicate titles only the first one changes.
                this.PlotModel.Series.Where<OxyPlot.Series.Series>(series => series.Title == selectedChart.Name).First().IsVisible = selectedChart.IsSelected;
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Light gets the opaque GreyColor2; Dark and any other scheme name get GreyColor1.
        /// </summary>
        private OxyColor GetGreyColor(string ThemeDisplayName)
        {
            if(ThemeDisplayName == LightThemeName)
            {
                return GreyColor2;
            }
            else if (ThemeDisplayName == DarkThemeName)
            {
                return GreyColor1;
            }
            else
            {
                return GreyColor1;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Overrides add axes and series; the base styles whatever the model holds at that point.
        /// </summary>
        protected virtual void InitializePlotModel()
        {
            byte[] BckCol = AppPreference.GetCurrentThemeColor();
            SetChartTheme(BckCol);
            ExdendTitleSpace();
        }

        protected override void FireOnThemesChangedEvent(byte[] color)
        {
            SetChartTheme(color);
        }
        #endregion
        /// <summary>
        /// Expects at least three bytes, read as red, green, blue. The text color is the inverse of
        /// the background: (30, 30, 30) gives (225, 225, 225). Since 255 minus a byte is never
        /// negative, Math.Abs changes nothing.
        /// </summary>
        private void SetChartTheme (byte[] color)
        {
            lock (PlotModel.SyncRoot)
            {
                OxyColor TextCol = OxyColor.FromRgb((byte)Math.Abs(255 - color[0]), (byte)Math.Abs(255 - color[1]), (byte)Math.Abs(255 - color[2]));
                this.PlotModel.TextColor = TextCol;
                this.PlotModel.Background = OxyColor.FromRgb(color[0], color[1], color[2]);
                this.PlotModel.LegendBackground = OxyColor.FromRgb(color[0], color[1], color[2]);
                this.PlotModel.LegendFontSize = ChartForgroundFontSize;
                foreach (var item in PlotModel.Axes)
                {
                    // Hidden grids (style None) stay hidden; visible ones are recolored for the
                    // detected theme.
                    if (item != null && item.MajorGridlineStyle != LineStyle.None)
                    {
                        item.MajorGridlineStyle = LineStyle.Solid;
                        item.MajorGridlineColor = GetGreyColor(ThemeManager.Current.DetectTheme().BaseColorScheme);
                    }
                }
            }
            this.PlotModel.InvalidatePlot(true);
        }
    }
}
