/*
 * Plots a voltage-versus-current chart with a line Vout = programmed voltage − internal resistance
 * × current, cut off at the programmed current, plus a single operating point at the measured
 * current. Callers feed values in through the Update methods. A change to programmed voltage,
 * programmed current or resistance rebuilds the line, and a drawn line then refreshes the point; a
 * new measured current refreshes only the point. After Initialize all four values are NaN, and
 * nothing is drawn until programmed voltage, programmed current and resistance have each been set.
 * Each series is cleared and refilled while holding its own mutex.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace VirtualControlPanel.GUI.ViewModels.DC.InternalResistance
{
    class InternalResistanceChartViewModel : VirtualControlPanel.GUI.ViewModels.Base.BaseChartViewModel
    {
        #region Fields

        /// <summary>
        /// Both axes carry this key, and both series bind to it as their Y axis key.
        /// </summary>
        private const string InternalResistanceKey = "InternalResistance";
        private const string InternalResistanceLineTitle = "Internal Resistance";
        private const string OperatingPointTitle = "Operating Point";
        private const string VoutTitle = "Vout [V]";
        private const string IoutTitle = "Measured Current [A]";

        /// <summary>
        /// Initialize sets these inputs to NaN, and the NaN checks in UpdateOperatingLine and
        /// UpdateOperationPoint treat NaN as not yet received.
        /// </summary>
        private double ProgrammedVoltage;
        private double ProgrammedCurrent;
        private double MeasuredCurrent;
        private double InternalResistance;
        /// <summary>
        /// Gates only the operating point, and changing it redraws nothing by itself.
        /// </summary>
        private bool InternalResistanceState;

        /// <summary>
        /// One mutex per series, so each clear-and-refill runs as one step against other code
        /// holding the same mutex.
        /// </summary>
        private readonly Mutex OperatingLineMutex = new Mutex();
        private readonly Mutex OperatingPointMutex = new Mutex();

        #endregion Fields

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the class <see cref="InternalResistanceChartViewModel"/>
        /// </summary>
        public InternalResistanceChartViewModel()
        {
        }

        #endregion Constructors

        #region Public Functions

        /// <summary>
        /// Initialize the class variables and chart
        /// </summary>
        public void Initialize()
        {
            // Resetting to NaN stops drawing until each value arrives again.
            this.InternalResistance = double.NaN;
            this.ProgrammedVoltage = double.NaN;
            this.ProgrammedCurrent = double.NaN;
            this.MeasuredCurrent = double.NaN;

            this.OperatingPointMutex.WaitOne();
            this.ClearSeries(OperatingPointTitle);
            this.OperatingPointMutex.ReleaseMutex();

            this.OperatingLineMutex.WaitOne();
            this.ClearSeries(InternalResistanceLineTitle);
            this.OperatingLineMutex.ReleaseMutex();
        }

        #endregion Public Functions

        #region Protected Functions

        /// <summary>
        /// Initialize the chart
        /// </summary>
        protected override void InitializePlotModel()
        {
            base.InitializePlotModel();

            this.PlotModel.LegendPosition = LegendPosition.LeftBottom;
            this.PlotModel.LegendPlacement = LegendPlacement.Inside;

            this.PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Left,
                Title = VoutTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = InternalResistanceKey
            });

            this.PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Bottom,
                Title = IoutTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = InternalResistanceKey
            });

            var operationLineSeries = new LineSeries()
            {
                Title = InternalResistanceLineTitle,
                YAxisKey = InternalResistanceKey,
                Color = VirtualControlPanel.GUI.ViewModels.Base.BaseChartViewModel.BlueLineColor,
                LineStyle = LineStyle.Solid,
            };
            this.PlotModel.Series.Add(operationLineSeries);

            // This series only ever holds a single point, so only its circle marker is visible.
            var measuredCurrentPointSeries = new LineSeries()
            {
                Title = OperatingPointTitle,
                YAxisKey = InternalResistanceKey,
                Color = VirtualControlPanel.GUI.ViewModels.Base.BaseChartViewModel.GreenLineColor,
                LineStyle = LineStyle.Solid,
                MarkerType = MarkerType.Circle,
                MarkerSize = 6
            };
            this.PlotModel.Series.Add(measuredCurrentPointSeries);
        }

        /// <summary>
        /// Update the operating point
        /// </summary>
        private void UpdateOperationPoint()
        {
            // When the state is off, the point is removed. When it is on but any programmed input
            // is still NaN, the existing point is left as it is.
            if (InternalResistanceState)
            {
                if (!double.IsNaN(this.ProgrammedVoltage) && !double.IsNaN(this.ProgrammedCurrent) && !double.IsNaN(this.InternalResistance))
                {
                    // Rounding to 7 decimals makes tiny values count as zero in the check below.
                    // For example, a measured current of 4e-8 A rounds to 0 and hides the point.
                    var MeasuredCurrent = Math.Round(this.MeasuredCurrent, 7);
                    var ProgrammedVoltage = Math.Round(this.ProgrammedVoltage, 7);
                    var InternalResistance = Math.Round(this.InternalResistance, 7);

                    if (!(ProgrammedVoltage == 0 || MeasuredCurrent == 0) && InternalResistance != 0)
                    {
                        // Example: 10 V, 0.5 Ω and 4 A measured give the point (4, 8).
                        double OutputValue = Math.Round(ProgrammedVoltage - (InternalResistance * MeasuredCurrent), 7);
                        DataPoint operatingPoint = new DataPoint(MeasuredCurrent, OutputValue);

                        // A point below the axis is pinned to the zero-voltage current. For
                        // example, 10 V, 2 Ω and 6 A measured give −2 V, so the point becomes (5,
                        // 0).
                        if (operatingPoint.Y < 0) operatingPoint = new DataPoint(Math.Round(ProgrammedVoltage / InternalResistance, 7), 0);
                        
                        this.OperatingPointMutex.WaitOne();
                        this.ClearSeries(OperatingPointTitle);
                        this.AddSeriesPoints(new List<DataPoint>() { operatingPoint }, OperatingPointTitle);
                        this.OperatingPointMutex.ReleaseMutex();
                    }
                    else
                    {
                        this.OperatingPointMutex.WaitOne();
                        this.ClearSeries(OperatingPointTitle);
                        this.OperatingPointMutex.ReleaseMutex();
                    }
                }
            }
            else
            {
                this.OperatingPointMutex.WaitOne();
                this.ClearSeries(OperatingPointTitle);
                this.OperatingPointMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Update the measured current.
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateMeasuredCurrent(double newValue)
        {
            this.MeasuredCurrent = newValue;
            // A measured current only moves the point, so the line is not rebuilt.
            this.UpdateOperationPoint();
        }

        /// Update the programmed current to allow to update the operation line
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateProgrammedCurrent(double newValue)
        {
            // An unchanged value skips the redraw. NaN never equals itself, so a NaN argument
            // always passes this check.
            if (newValue != this.ProgrammedCurrent)
            {
                this.ProgrammedCurrent = newValue;
                this.UpdateOperatingLine();
            }
        }

        /// Update the programmed voltage to allow to update the operation line
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateProgrammedVoltage(double newValue)
        {
            if (newValue != this.ProgrammedVoltage)
            {
                this.ProgrammedVoltage = newValue;
                this.UpdateOperatingLine();
            }
        }

        /// Update the internal resistance to allow to update the operation line
        /// </summary>
        /// <param name="newValue"></param>
        public void UpdateInternalResistance(double newValue)
        {
            if (newValue != this.InternalResistance)
            {
                this.InternalResistance = newValue;
                this.UpdateOperatingLine();
                // The point is refreshed here as well because UpdateOperatingLine refreshes it
                // only when it actually draws a line.
                this.UpdateOperationPoint();
            }
        }

        /// <summary>
        /// Update the internal resistance state 
        /// </summary>
        /// <param name="state"></param>
        public void UpdateInternalResistanceState(bool state)
        {
            // The value is only stored; the point reflects it on the next call that reaches
            // UpdateOperationPoint.
            InternalResistanceState = state;
        }

        /// <summary>
        /// Update the operating line
        /// </summary>
        public void UpdateOperatingLine()
        {
            if (!double.IsNaN(this.ProgrammedVoltage) && !double.IsNaN(this.ProgrammedCurrent) && !double.IsNaN(this.InternalResistance))
            {
                var ProgrammedVoltage = Math.Round(this.ProgrammedVoltage, 7);
                var ProgrammedCurrent = Math.Round(this.ProgrammedCurrent, 7);
                var InternalResistance = Math.Round(this.InternalResistance, 7);

                // A zero voltage, current or resistance (after rounding) clears the line instead
                // of drawing it. This also keeps the division by resistance below from using zero.
                if (!(ProgrammedVoltage == 0 || ProgrammedCurrent == 0) && InternalResistance != 0)
                {
                    // The line ends at whichever comes first: the programmed current limit or the
                    // current at which the output voltage reaches zero.
                    double maxCurrent = Math.Min(ProgrammedCurrent, ProgrammedVoltage / InternalResistance);
                    var data = new List<DataPoint>();
                    bool plotMaxPoint = false;
                    // Declared as double so that i / numberOfPoints divides in floating point; the
                    // loop yields 101 points from 0 to maxCurrent.
                    double numberOfPoints = 100;
                    for (int i = 0; i <= numberOfPoints; i++)
                    {
                        DataPoint point = this.CreatePointOnLineareLine(ProgrammedVoltage, maxCurrent * (i / numberOfPoints), InternalResistance); 
                        // A point at or below 0 V means the zero crossing was reached. For
                        // example, 10 V, 2 Ω and 8 A give maxCurrent 5, and the last step lands on
                        // (5, 0), which is added in place of the computed point and ends the loop.
                        if (point.Y > 0)
                        {
                            data.Add(point);
                        }
                        else
                        {
                            point = this.CreatePointOnLineareLine(ProgrammedVoltage, ProgrammedVoltage / InternalResistance, InternalResistance); 
                            data.Add(point);
                            plotMaxPoint = true;
                            break;
                        }
                    }

                    // This runs only when the current limit cut the line off above 0 V. It appends
                    // a vertical drop at that current down to 0 V.
                    if (!plotMaxPoint)
                    {
                        var lastVoltage      = data.LastOrDefault().Y;
                        var lastCurrent      = data.LastOrDefault().X;
                        var minNumberOfIters = 50;
                        // The step count scales with the starting height and is at least 1. For
                        // example, 10 V, 1 Ω and 4 A end the line at (4, 6), so scalar = int(50 ×
                        // 0.6) = 30 and each step is 0.2 V.
                        var scalar           = minNumberOfIters * (lastVoltage / ProgrammedVoltage) < 1 ? 1 : (int)(minNumberOfIters * (lastVoltage /ProgrammedVoltage));
                        var iterValue        = lastVoltage / scalar;
                        var iterVoltage      = lastVoltage;

                        while (true)
                        {
                            // The loop steps down until the voltage is no longer positive, then
                            // adds the exact end point (lastCurrent, 0).
                            iterVoltage -= iterValue;

                            DataPoint point = new DataPoint(lastCurrent, iterVoltage); ;
                            if (point.Y > 0)
                            {
                                data.Add(point);
                            }
                            else
                            {
                                data.Add(new DataPoint(lastCurrent, 0));
                                break;
                            }
                        }
                    }
                    this.OperatingLineMutex.WaitOne();
                    this.ClearSeries(InternalResistanceLineTitle);
                    this.AddSeriesPoints(data, InternalResistanceLineTitle);
                    this.OperatingLineMutex.ReleaseMutex();

                    // Redrawing the line always recalculates the point against the new values.
                    this.UpdateOperationPoint();
                }
                else
                {
                    this.OperatingLineMutex.WaitOne();
                    this.ClearSeries(InternalResistanceLineTitle);
                    this.OperatingLineMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Create a new data point on the provided linear line
        /// </summary>
        private DataPoint CreatePointOnLineareLine(double ProgrammedVoltage, double Current, double InputInternalResistance)
        {
            // Vout = V − I × R, rounded to 7 decimals like the other chart values.
            return new DataPoint(Current, Math.Round(ProgrammedVoltage - (Current * InputInternalResistance), 7));
        }
        #endregion Protected Functions
    }
}
