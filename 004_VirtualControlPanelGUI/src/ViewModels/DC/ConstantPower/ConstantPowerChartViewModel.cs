using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VirtualControlPanel.GUI.ViewModels.Base;

namespace VirtualControlPanel.GUI.ViewModels.DC.ConstantPower
{
    /// <summary>
    /// Chart view model to display constant power parameter specific data.
    /// </summary>
    class ConstantPowerChartViewModel : BaseChartViewModel
    {
        private const int EmptyLine = 0;
        private const string ConstantPowerKey = "ConstantPower";
        private const string ConstantPowerLineTitle = "Constant Power";
        private const string OperatingPointTitle = "Operating Point";
        private const string LimitsTitle = "Limits";

        /// <summary>
        /// Programmed voltage value
        /// </summary>
        private double ProgrammedVoltage;

        /// <summary>
        /// Measured voltage value
        /// </summary>
        private double MeasuredVoltage;

        /// <summary>
        /// Programmed Current value
        /// </summary>
        private double ProgrammedCurrent;

        /// <summary>
        /// measured Current value
        /// </summary>
        private double MeasuredCurrent;

        /// <summary>
        /// Programed constant Power value
        /// </summary>
        private double ProgrammedConstantPower;

        /// <summary>
        /// flag to determine constant poer state
        /// </summary>
        private bool ConstantPowerState;

        /// <summary>
        /// X axis title
        /// </summary>
        private const string VoltageAxisTitle = "Voltage [V]";

        /// <summary>
        /// Y axis title
        /// </summary>
        private const string CurrentAxisTitle = "Current [A]";

        /// <summary>
        /// Keep track for last added operating point
        /// </summary>
        private DataPoint LastPoint = new DataPoint(double.NaN, double.NaN);

        /// <summary>
        /// Mutex to synchro access to operating point series
        /// </summary>
        private readonly Mutex OperatingPointMutex = new Mutex();

        /// <summary>
        /// Mutex to synchro access to operating line series
        /// </summary>
        private readonly Mutex OperatingLineMutex = new Mutex();

        /// <summary>
        /// Mutex to synchro access to limits line series
        /// </summary>
        private readonly Mutex LimitsLineMutex = new Mutex();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConstantPowerChartViewModel()
        { 
        }

        /// <summary>
        /// Max x axis value.
        /// </summary>
        private double maxXAxis;

        /// <summary>
        /// Max x axis value.
        /// </summary>
        public double MaxXAxis
        {
            get
            {
                return maxXAxis;
            }
            set
            {
                maxXAxis = value;
                OnPropertyChanged(nameof(MaxXAxis));
            }
        }

        /// <summary>
        /// Max y axis value.
        /// </summary>
        private double maxYAxis;

        /// <summary>
        /// Max y axis value.
        /// </summary>
        public double MaxYAxis
        {
            get
            {
                return maxYAxis;
            }
            set
            {
                maxYAxis = value;
                OnPropertyChanged(nameof(MaxYAxis));
            }
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        protected override void InitializePlotModel()
        {
            //Initialize Plot Model
            base.InitializePlotModel();

            //Legend Position as sette here
            PlotModel.LegendPosition = LegendPosition.LeftBottom;

            // The legend stays inside the plot at the bottom left, which is the region that the
            // curves covering the upper right rarely reach.
            PlotModel.LegendPlacement = LegendPlacement.Inside;

            //X axis
            PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Left,
                Title = VoltageAxisTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = ConstantPowerKey
            });

            //Y axis
            PlotModel.Axes.Add(new LinearAxis()
            {
                IsZoomEnabled = false,
                Position = AxisPosition.Bottom,
                Title = CurrentAxisTitle,
                AbsoluteMinimum = 0,
                FontSize = 14,
                Key = ConstantPowerKey
            });

            //Ratings line
            LineSeries LimitsSeries = new LineSeries()
            {
                Title = LimitsTitle,
                YAxisKey = ConstantPowerKey,
                Color = RedLineColor,
                LineStyle = LineStyle.Dash
            };
            PlotModel.Series.Add(LimitsSeries);

            //Constract Power Line
            LineSeries ConstantPowerSeries = new LineSeries()
            {
                Title = ConstantPowerLineTitle,
                YAxisKey = ConstantPowerKey,
                Color = BlueLineColor,
                LineStyle = LineStyle.Solid
            };
            PlotModel.Series.Add(ConstantPowerSeries);

            //Operating point series with onmarker
            LineSeries OperatingSeries = new LineSeries()
            {
                Title = OperatingPointTitle,
                YAxisKey = ConstantPowerKey,
                Color = GreenLineColor,
                LineStyle = LineStyle.Solid,
                MarkerType = MarkerType.Circle,
                MarkerSize = 6
            };
            PlotModel.Series.Add(OperatingSeries);

            // This widens the space for the title to fit the larger axis font set below.
            ExdendTitleSpace(8);
        }

        /// <summary>
        /// Update measured current value.
        /// </summary>
        /// <param name="newValue">updated value</param>
        public void UpdateMeasuredCurrent(double newValue)
        {
            MeasuredCurrent = newValue;
            // A new measured current redraws the point, but a new measured voltage only stores its
            // value. The voltage shows up on the next current update.
            UpdateOperatingPoint();
        }

        /// <summary>
        /// Update constant power value.
        /// </summary>
        /// <param name="newValue">updated value</param>
        public void UpdateConstantPower(double newValue)
        {
            //If the value is the same done  acceptations
            if (ProgrammedConstantPower != newValue)
            {
                ProgrammedConstantPower = newValue;

                //Updeate opperating line
                DrawLimitsLine();
                // The power line redraws the operating point itself and then UpdateOperatingPoint
                // runs again. Because LastPoint was already set by then, the second run averages
                // the reading with itself.
                UpdateOperatingLineChartValues();
                UpdateOperatingPoint();
            }
        }

        /// <summary>
        /// Update constant power state.
        /// </summary>
        /// <param name="state">updated value</param>
        public void UpdateConstantPowerState(bool state)
        {
            //Updeate constant power state Real
            ConstantPowerState = state;
        }

        /// <summary>
        /// Update programmed Current value.
        /// </summary>
        /// <param name="newValue">updated voltage value</param>
        public void UpdateProgrammedCurrent(double newValue)
        {
            //If the value is the same done  acceptations
            if (ProgrammedCurrent != newValue)
            {   
                ProgrammedCurrent = newValue;
                
                DrawLimitsLine();
                UpdateOperatingLineChartValues();
                UpdateOperatingPoint();
            }
        }

        /// <summary>
        /// Update measured voltage value.
        /// </summary>
        /// <param name="newValue">updated voltage value</param>
        public void UpdateMeasuredVoltage(double newValue)
        {
            //Updeate correct voltage value        
            MeasuredVoltage = newValue;
        }

        /// <summary>
        /// Update programmed voltage value.
        /// </summary>
        /// <param name="newValue">updated voltage value</param>
        public void UpdateProgrammedVoltage(double newValue)
        {
            //if the value is the same done  acceptations
            if (ProgrammedVoltage != newValue)
            {
                ProgrammedVoltage = newValue;
            
                DrawLimitsLine();
                UpdateOperatingLineChartValues();
                UpdateOperatingPoint();
            }
        }

        /// <summary>
        /// Check source rated current for current values to display
        /// </summary>
        /// <param name="RatedCurrent">rated value</param>
        public void SetRatedCurrent(double RatedCurrent)
        {
            //Remove Rated current limitation for now
            MaxXAxis = 37.400000000000006;
        }

        /// <summary>
        /// Check source rated voltage for voltage values to display
        /// </summary>
        /// <param name="MaxVoltage">rated value</param>
        public void SetMaxVoltage(double MaxVoltage)
        {
            // The axis maximum is fixed and the voltage argument is ignored.
            MaxYAxis = 33;
        }

        /// <summary>
        /// This redraws only the series that are empty, which refills the chart after its points
        /// have been cleared.
        /// </summary>
        public void RefreshChart()
        {
            var OperatingPoint = GetSeriesPoints(OperatingPointTitle);
            var ConstantPowerLineTypoint = GetSeriesPoints(ConstantPowerLineTitle);
            var LimitsLine = GetSeriesPoints(LimitsTitle);

            if (ConstantPowerLineTypoint.Count() == EmptyLine)
            {
                UpdateOperatingLineChartValues();
            }

            if (OperatingPoint.Count() == EmptyLine)
            {
                UpdateOperatingPoint();
            }

            if (LimitsLine.Count() == EmptyLine)
            {
                DrawLimitsLine();
            }
        }

        /// <summary>
        /// Update operating point of chart.
        /// </summary>
        private void UpdateOperatingPoint()
        {
            if (ConstantPowerState == true)
            {
                if (!double.IsNaN(MeasuredCurrent) && !double.IsNaN(MeasuredVoltage))
                {
                    DataPoint lDataPoint;

                    // A NaN component in LastPoint means there is no usable earlier reading, so
                    // the reading is plotted unsmoothed.
                    if ((!double.IsNaN(LastPoint.X) && !double.IsNaN(LastPoint.Y)))
                    {
                        // The plotted point is the mean of the new reading and the previous raw
                        // reading. Example: readings of 2.0 and 2.2 plot as 2.1. LastPoint keeps
                        // the raw value, so the smoothing never compounds.
                        double current = Math.Round((MeasuredCurrent + LastPoint.X) / 2, 7);
                        double voltage = Math.Round((MeasuredVoltage + LastPoint.Y) / 2, 7);
                        lDataPoint = new DataPoint(current, voltage);
                    }
                    else
                    {
                        double current = Math.Round(MeasuredCurrent, 7); 
                        double voltage = Math.Round(MeasuredVoltage, 7);
                        lDataPoint = new DataPoint(current, voltage);
                    }

                    // The series is cleared and refilled under the mutex, so only one operating
                    // point is ever shown and a concurrent update cannot add a second one.
                    // LastPoint is written inside the same lock.
                    OperatingPointMutex.WaitOne();
                    ClearSeries(OperatingPointTitle);
                    AddSeriesPoints(new List<DataPoint>() { lDataPoint }, OperatingPointTitle);

                    //Keep track for last added operating point
                    LastPoint = new DataPoint(MeasuredCurrent, MeasuredVoltage);
                    OperatingPointMutex.ReleaseMutex();
                }
            }
            else
            {
                // When constant power mode is off, the operating point is removed rather than
                // frozen at its last position.
                OperatingPointMutex.WaitOne();
                ClearSeries(OperatingPointTitle);
                OperatingPointMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Update operating line for chart.
        /// </summary>
        private void UpdateOperatingLineChartValues()
        {
            if (!double.IsNaN(ProgrammedConstantPower))
            {
                double ConstantPower = Math.Round(ProgrammedConstantPower, 7);

                // The power line is drawn only for a positive power. Otherwise the previous line
                // is cleared.
                if (ConstantPower > 0 && !double.IsNaN(ProgrammedVoltage) && !double.IsNaN(ProgrammedCurrent))
                {
                    double programingCurrent = Math.Round(ProgrammedCurrent, 7);
                    double programingVoltage = Math.Round(ProgrammedVoltage, 7);

                    var data = CreateConstantPowerPoints(ConstantPower, programingVoltage, programingCurrent);

                    OperatingLineMutex.WaitOne();
                    ClearSeries(ConstantPowerLineTitle);
                    AddSeriesPoints(data, ConstantPowerLineTitle);
                    OperatingLineMutex.ReleaseMutex();
                }
                else
                {
                    OperatingLineMutex.WaitOne();
                    ClearSeries(ConstantPowerLineTitle);
                    OperatingLineMutex.ReleaseMutex();
                }
                // The operating point is refreshed even when the line was not redrawn.
                UpdateOperatingPoint();

            }
        }
        /// <summary>
        /// Update limits line for chart.
        /// </summary>
        private void DrawLimitsLine()
        {
            if (!double.IsNaN(ProgrammedVoltage) && !double.IsNaN(ProgrammedCurrent))
            {
                double programingCurrent = Math.Round(ProgrammedCurrent, 7); 
                double programingVoltage = Math.Round(ProgrammedVoltage, 7); 
                LimitsLineMutex.WaitOne();
                    ClearSeries(LimitsTitle);
                    // The limit box runs from (0, V) to (I, V) to (I, 0), with X as current and Y
                    // as voltage.
                    IEnumerable<DataPoint> points = new List<DataPoint>() { new DataPoint(0, programingVoltage), new DataPoint(programingCurrent, programingVoltage), new DataPoint(programingCurrent, 0) };
                    AddSeriesPoints(points, LimitsTitle);
                LimitsLineMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Create constant power points.
        /// </summary>
        /// <param name="ConstantPower">constant power value</param>
        /// <param name="ProgramingVoltage">programming voltage value</param>
        /// <param name="ProgramingCurrent">programing current value</param>
        /// <returns>generated points</returns>
        private IEnumerable<DataPoint> CreateConstantPowerPoints(double ConstantPower, double ProgramingVoltage, double ProgramingCurrent)
        {
            // The curve is built from the current reached at the programmed voltage, I = P / V.
            // Example: P = 100 and V = 20 give 5 A, so the curve stays flat at 20 until 5 A and
            // then falls as 100 / I.
            double calculatedCurrent = ConstantPower / ProgramingVoltage;
            // If P / V exceeds the programmed current, the power curve never enters the limit box,
            // so the line just follows the box corners.
            if (calculatedCurrent > ProgramingCurrent)
            {
                return new List<DataPoint>() { new DataPoint(0, ProgramingVoltage), new DataPoint(ProgramingCurrent, ProgramingVoltage), new DataPoint(ProgramingCurrent, 0) };
            }

            int divider = 100;
            // The flat part of the curve is sampled in steps of one hundredth of P / V, and the
            // falling part reuses the same step. Example: P / V = 5 gives a step of 0.05.
            double x = calculatedCurrent / divider;

            ProgramingVoltage = Math.Round(ProgramingVoltage, 7);
            List<DataPoint> Data = new List<DataPoint>() { new DataPoint(0, ProgramingVoltage) };

            // This guard sits after the division, so a zero voltage has already produced an
            // infinite or NaN current above. A zero current leaves only the start point.
            if (ProgramingVoltage == 0 || ProgramingCurrent == 0)
            {
                return Data;
            }
            double iter = 0;
            // The flat segment runs at the programmed voltage while current times voltage stays
            // within the power. When the loop ends, iter is one step past the corner.
            while (iter * ProgramingVoltage <= ConstantPower)
            {
                double pointX = Math.Round(iter, 7);
                Data.Add(new DataPoint(pointX, ProgramingVoltage));
                iter += x;
            }
            double PointY;
            // Along the falling segment each point lies on the hyperbola V = P / I, up to the
            // programmed current.
            while (iter <= ProgramingCurrent)
            {
                PointY = ConstantPower / iter;
                // Points on the falling segment are rounded to 3 decimals, while every other value
                // here uses 7.
                PointY = Math.Round(PointY, 3);
                double pointX = Math.Round(iter, 7);
                Data.Add(new DataPoint(pointX, PointY));
                iter += x;
            }

            // The last point closes the curve exactly at the programmed current, even when the
            // step does not land on it, and then drops it to zero like the limit box.
            double maxY = Math.Round(ConstantPower / ProgramingCurrent, 7);
            Data.Add(new DataPoint(ProgramingCurrent, maxY));
            Data.Add(new DataPoint(ProgramingCurrent, 0));
            return Data;
        }
    }
}
