/*
 * Draws a SAS chart with OxyPlot: a V-I curve computed by SASHelper.GetV from the Voc, Vmp, Isc
 * and Imp parameters, a power curve derived from that curve, a dashed limits outline and one
 * smoothed operating point. Callers push values through the public Update methods. Parameter
 * setters only store their value, while limit, programmed and measured updates redraw the affected
 * series at once. Each series is addressed by its title through the base class's ClearSeries,
 * AddSeriesPoints and GetSeriesPoints, and each clear-and-add sequence runs under that series' own
 * Mutex. The curve and point appear only after ShowWorkingPoints(true), and parameter changes show
 * only after RefreshChart.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.SAS
{
    internal class SASChartViewModel : BaseChartViewModel
    {
        private const string SASKey = "SAS";
        private const string PowerKey = "Power";

        private const string SASLineTitle = "V-I";
        private const string PowerLineTitle = "V-W";
        private const string PowerAxisTitle = "Power [W]";
        private const string VoltageAxisTitle = "Voltage [V]";
        private const string CurrentAxisTitle = "Current [A]";
        private const string SASOperatingPointTitle = "V-I Operating Point";
        private const string PowerOperatingPointTitle = "V-W Operating Point";
        private const string LimitsTitle = "Limits";

        /// <summary>
        /// NaN in these parameter and limit fields means "not yet set" and keeps the matching
        /// series from being drawn. The programmed and measured fields are not reset by
        /// InitializeClass, so they start at 0.
        /// </summary>
        private double Voc;
        private double Vmp;
        private double Isc;
        private double Imp;
        private double MaxCurrent;
        private double MaxVoltge;
        private double ProgrammedVoltage;
        private double MeasuredVoltage;
        private double ProgrammedCurrent;
        private double MeasuredCurrent;
        private bool IsRunning;
        /// <summary>
        /// One System.Threading.Mutex per series; each WaitOne is paired with a ReleaseMutex in the
        /// same method, which a Mutex requires because it is owned by the calling thread.
        /// </summary>
        private Mutex OperatingPointMutex;
        private Mutex OperatingLineMutex;
        private Mutex PowerLineMutex;
        private Mutex LimitsLineMutex;
        /// <summary>
        /// Holds the raw measured current and voltage from the previous operating-point update, not
        /// the averaged point that was plotted. It starts as DataPoint.Undefined, whose coordinates
        /// are NaN.
        /// </summary>
        private DataPoint LastPoint;

        public SASChartViewModel() : base()
        {
            InitializeClass();
        }


        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();

            PlotModel.LegendPosition = LegendPosition.LeftBottom;
            PlotModel.LegendPlacement = LegendPlacement.Inside;

            // Voltage is the shared Y axis keyed "SAS"; current on the bottom and power on the top
            // are the two X axes. Series choose between them through YAxisKey and XAxisKey.
            PlotModel.Axes.Add(new LinearAxis
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Left,
                Title = VoltageAxisTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = SASKey
            });
            PlotModel.Axes.Add(new LinearAxis
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Bottom,
                Title = CurrentAxisTitle,
                FontSize = 14,
                Key = SASKey
            });
            PlotModel.Axes.Add(new LinearAxis
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Top,
                Title = PowerAxisTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = PowerKey
            });

            var LimitsLine = new LineSeries
            {
                LineStyle = LineStyle.Dash,
                Title = LimitsTitle,
                YAxisKey = SASKey,
                Color = RedLineColor,
            };
            PlotModel.Series.Add(LimitsLine);

            var SASLine = new LineSeries
            {
                LineStyle = LineStyle.Solid,
                Title = SASLineTitle,
                YAxisKey = SASKey,
                Color = BlueLineColor
            };
            PlotModel.Series.Add(SASLine);
            // Plots power on the top axis against voltage on the left axis, so it shares the
            // voltage scale with the V-I curve.
            var PowerLine = new LineSeries
            {
                LineStyle = LineStyle.Solid,
                Title = PowerLineTitle,
                YAxisKey = SASKey,
                XAxisKey = PowerKey,
                Color = OrangeLineColor,
            };
            PlotModel.Series.Add(PowerLine);



            var SASOperatingPoints = new LineSeries
            {
                LineStyle = LineStyle.Solid,
                Title = SASOperatingPointTitle,
                YAxisKey = SASKey,
                Color = GreenLineColor,
                MarkerType = MarkerType.Circle,
                MarkerSize = 6
            };
            PlotModel.Series.Add(SASOperatingPoints);

            var PowerOperatingPoints = new LineSeries
            {
                LineStyle = LineStyle.Solid,
                Title = PowerOperatingPointTitle,
                YAxisKey = SASKey,
                XAxisKey = PowerKey,
                Color = GreenLineColor,
                MarkerType = MarkerType.Circle,
                MarkerSize = 6
            };
            PlotModel.Series.Add(PowerOperatingPoints);
        }

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // IsRunning is still false here, so this clears the curve and point; the power line
            // also clears while the parameters are NaN.
            RefreshChart();
        }

        public void UpdateMaxCurrent(double MaxCurrent)
        {
            this.MaxCurrent = MaxCurrent;
            // Only the limits outline is redrawn. The V-I curve, which spans 0 to MaxCurrent,
            // keeps its old range until RefreshChart or a programmed-value change.
            DrawLimitsLine();
        }

        public void UpdateMaxVoltge(double MaxVoltge)
        {
            this.MaxVoltge = MaxVoltge;
            DrawLimitsLine();
        }

        /// <summary>
        /// The four curve parameters are only stored; RefreshChart must be called to redraw with
        /// them.
        /// </summary>
        public void UpdateVoc(double Voc)
        {
            this.Voc = Voc;
        }

        public void UpdateVmp(double Vmp)
        {
            this.Vmp = Vmp;
        }

        public void UpdateImp(double Imp)
        {
            this.Imp = Imp;
        }

        public void UpdateIsc(double Isc)
        {
            this.Isc = Isc;
        }

        public void UpdateMeasuredCurrent(double newValue)
        {
            MeasuredCurrent = newValue;
            // Only a current update moves the plotted point, so a caller should push the measured
            // voltage first to have both values in one update.
            UpdateOperatingPoints();
        }

        public void UpdateMeasuredVoltage(double newValue)
        {
            MeasuredVoltage = newValue;
        }

        public void UpdateProgrammedCurrent(double newValue)
        {
            // Skips the redraw when the value is unchanged. Because the field starts at 0, a first
            // call with 0 does nothing.
            if (ProgrammedCurrent != newValue)
            {
                ProgrammedCurrent = newValue;
                UpdateOperatingLineChartValues();
                UpdateOperatingPoints();
            }
        }

        public void UpdateProgrammedVoltage(double newValue)
        {
            if (ProgrammedVoltage != newValue)
            {
                ProgrammedVoltage = newValue;
                UpdateOperatingLineChartValues();
                UpdateOperatingPoints();
            }
        }

        public void RefreshChart()
        {
            // Order matters: the power line is built from the V-I series points, so the V-I curve
            // must be rebuilt first.
            UpdateOperatingLineChartValues();
            UpdateSolarModePowerLineChartValues();
            UpdateOperatingPoints();
        }

        public void ShowWorkingPoints(bool IsRunning)
        {
            this.IsRunning = IsRunning;
        }
         
        public void ClearChart()
        {
            ClearAllPoints();
            // Redraws the limits after everything is cleared, but only when both limits are known.
            DrawLimitsLine();
        }

        private void InitializeClass()
        {
            Voc = double.NaN;
            Vmp = double.NaN;
            Imp = double.NaN;
            Isc = double.NaN;
            MaxCurrent = double.NaN;
            MaxVoltge = double.NaN;
            IsRunning = false;
            LastPoint = DataPoint.Undefined;
            OperatingPointMutex = new Mutex();
            OperatingLineMutex = new Mutex();
            PowerLineMutex = new Mutex();
            LimitsLineMutex = new Mutex();
        }

        private double CalculateVoltage(double Current)
        {
            // NaN from the helper passes through unrounded so callers can skip that sample; other
            // results are rounded to 3 decimals.
            double Voltage = SASHelper.GetV(Current, Vmp, Voc, Isc, Imp);
            if (!double.IsNaN(Voltage))
            {
                Voltage = Math.Round(Voltage, 3);
            }
            return Voltage;
        }
        private void UpdateOperatingPoints()
        {
            if (!double.IsNaN(MeasuredCurrent) && !double.IsNaN(MeasuredVoltage) && IsRunning)
            {
                DataPoint VIDataPoint;
                DataPoint PowerDataPoint;
                // Each plotted point is the average of the current and previous raw readings. For
                // example, previous (1.0 A, 10 V) and new (2.0 A, 12 V) plot at (1.5, 11), with
                // power 1.5 × 11 = 16.5 W.
                if (!double.IsNaN(LastPoint.X) && !double.IsNaN(LastPoint.Y))
                {
                    double X = Math.Round(((MeasuredCurrent + LastPoint.X) / 2), 7);
                    double Y = Math.Round(((MeasuredVoltage + LastPoint.Y) / 2), 7);

                    VIDataPoint = new DataPoint(X, Y);
                    // The power point uses power as X and voltage as Y, matching the power line's
                    // axes.
                    PowerDataPoint = new DataPoint(Y * X, Y);
                }
                else
                {
                    double MeasuredCurrent = Math.Round(this.MeasuredCurrent, 7);
                    double MeasuredVoltage = Math.Round(this.MeasuredVoltage, 7);


                    VIDataPoint = new DataPoint(MeasuredCurrent, MeasuredVoltage);
                    PowerDataPoint = new DataPoint(MeasuredVoltage * MeasuredCurrent, MeasuredVoltage);
                }


                OperatingPointMutex.WaitOne();
                ClearSeries(SASOperatingPointTitle);
                ClearSeries(PowerOperatingPointTitle);
                AddSeriesPoints(new List<DataPoint> { VIDataPoint }, SASOperatingPointTitle);
                AddSeriesPoints(new List<DataPoint> { PowerDataPoint }, PowerOperatingPointTitle);

                // Stores the raw readings, so the next average uses this measurement and not the
                // smoothed point.
                LastPoint = new DataPoint(MeasuredCurrent, MeasuredVoltage);
                OperatingPointMutex.ReleaseMutex();
            }
            else
            {
                OperatingPointMutex.WaitOne();
                ClearSeries(SASOperatingPointTitle);
                ClearSeries(PowerOperatingPointTitle);
                OperatingPointMutex.ReleaseMutex();
            }
        }

        private void UpdateOperatingLineChartValues()
        {
            if (
                !double.IsNaN(ProgrammedCurrent) &&
                !double.IsNaN(Voc) &&
                !double.IsNaN(Isc) &&
                !double.IsNaN(Imp) &&
                !double.IsNaN(Vmp) &&
                IsRunning
                )
            {

                // If Vmp > Voc or Imp > Isc, the method returns early. The existing curve stays on
                // screen and the trailing operating-point refresh is skipped.
                if (Vmp > Voc || Imp > Isc)
                {
                    return;
                }

                // With no MaxCurrent the curve is neither cleared nor redrawn.
                if (!double.IsNaN(MaxCurrent))
                {
                    IEnumerable<DataPoint> VIPoints = CreateVIPoints(MaxCurrent);
                    if (VIPoints != null)
                    {
                        OperatingLineMutex.WaitOne();
                        ClearSeries(SASLineTitle);
                        AddSeriesPoints(VIPoints, SASLineTitle);
                        OperatingLineMutex.ReleaseMutex();
                    }
                }
            }
            else
            {
                OperatingLineMutex.WaitOne();
                ClearSeries(SASLineTitle);
                OperatingLineMutex.ReleaseMutex();
            }

            UpdateOperatingPoints();
        }

        private void UpdateSolarModePowerLineChartValues()
        {
            if (
                !double.IsNaN(Voc) &&
                !double.IsNaN(Isc) &&
                !double.IsNaN(Imp) &&
                !double.IsNaN(Vmp)
                )
            {

                // Derives power directly from whatever V-I points are currently plotted. If the
                // curve was cleared or never drawn, the power line follows it.
                IEnumerable<DataPoint> Points = CreatePowerPoints(GetSeriesPoints(SASLineTitle));
                PowerLineMutex.WaitOne();
                ClearSeries(PowerLineTitle);
                AddSeriesPoints(Points, PowerLineTitle);
                PowerLineMutex.ReleaseMutex();
            }
            else
            {
                PowerLineMutex.WaitOne();
                ClearSeries(PowerLineTitle);
                PowerLineMutex.ReleaseMutex();
            }

            UpdateOperatingPoints();
        }

        private void DrawLimitsLine()
        {
            // When either limit is NaN the old outline is left in place rather than cleared.
            if (!double.IsNaN(MaxVoltge) && !double.IsNaN(MaxCurrent))
            {
                double MaxCurrent = Math.Round(this.MaxCurrent, 7);
                double MaxVoltage = Math.Round(MaxVoltge, 7);

                LimitsLineMutex.WaitOne();
                ClearSeries(LimitsTitle);
                // Three points trace the top and right edges of the allowed area: from (0, MaxV)
                // across to (MaxI, MaxV), then down to (MaxI, 0).
                IEnumerable<DataPoint> Points = new List<DataPoint>
                {
                    new DataPoint(0, MaxVoltage),
                    new DataPoint(MaxCurrent, MaxVoltage),
                    new DataPoint(MaxCurrent, 0),
                };

                AddSeriesPoints(Points, LimitsTitle);
                LimitsLineMutex.ReleaseMutex();
            }
        }

        private IEnumerable<DataPoint> CreateVIPoints(double ProgramingCurrent)
        {
            int Partitions = 100;
            // Samples from 0 to the given current in 100 equal steps; for example, 5 A gives a
            // 0.05 A step and about 101 samples.
            double Incrementer = ProgramingCurrent / Partitions;
            List<DataPoint> Points = new List<DataPoint>();

            // A zero current would give a zero step and an endless loop, so it returns an empty
            // list. A negative current fails the loop test at once and also yields an empty list.
            if (ProgramingCurrent == 0)
            {
                return Points;
            }

            double Current = 0;
            while (Current <= ProgramingCurrent)
            {
                double Voltage = CalculateVoltage(Current);
                // Keeps only samples with a defined, positive voltage, so the curve stops where
                // the voltage reaches zero.
                if (!double.IsNaN(Voltage) && Voltage > 0)
                {
                    Current = Math.Round(Current, 7);
                    Points.Add(new DataPoint(Current, Voltage));
                }
                Current += Incrementer;
            }
            return Points;
        }

        private IEnumerable<DataPoint> CreatePowerPoints(IEnumerable<DataPoint> Points)
        {
            List<DataPoint> PowerPoints = new List<DataPoint>();

            if (Points == null)
            {
                return PowerPoints;
            }

            foreach (DataPoint Point in Points)
            {
                double x = Point.X;
                double y = Point.Y;
                if (!double.IsNaN(x) && !double.IsNaN(y))
                {
                    // Maps each (current, voltage) point to (power, voltage); for example, (2 A,
                    // 12 V) becomes (24 W, 12 V), rounded to 7 decimals.
                    double z = x * y;
                    z = Math.Round(z, 7);
                    PowerPoints.Add(new DataPoint(z, y));
                }
            }
            return PowerPoints;
        }
    }
}
