using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
namespace VirtualControlPanel.GUI.ViewModels.DC.SAS
{
    /// <summary>
    /// Class that represent the Solar Array Simulator base view.
    /// </summary>
    /// <seealso cref="BaseDCViewModel" />
    internal class SASViewModel : BaseDCViewModel
    {
        #region Consts

        /// <summary>
        /// The name of the Solar Array Simulator Tab
        /// </summary>
        private const string Name = "Solar Array Simulator";

        /// <summary>
        /// The empty line
        /// </summary>
        private const int EmptyLine = 0;

        /// <summary>
        /// The round number digits
        /// </summary>
        private const int RoundNumberDigits = 2;

        /// <summary>
        /// The SAS refresh interval
        /// </summary>
        private const int Interval = 300;
        #endregion

        #region Member Variables

        /// <summary>
        /// The chart view model
        /// </summary>
        public SASChartViewModel ChartViewModel { get; private set; }

        /// <summary>
        /// Whether the SAS loop should keep running
        /// </summary>
        private bool ContinueRunningSAS;

        /// <summary>
        /// Whether the SAS is running
        /// </summary>
        private bool IsSASRunning;

        /// <summary>
        /// The max voltage
        /// </summary>
        private double maxVoltage;

        /// <summary>
        /// The min voltage
        /// </summary>
        private double minVoltage;

        /// <summary>
        /// The max current
        /// </summary>
        private double maxCurrent;

        /// <summary>
        /// The min current
        /// </summary>
        private double minCurrent;

        /// <summary>
        /// The is locked
        /// </summary>
        private bool IsLocked;

        /// <summary>
        /// Poll gate of the measuring timer: set once the ranges are known and again by the last
        /// query's callback of each round; TimerFunction clears it when it starts a round.
        /// </summary>
        private bool ContinueMeasuring;

        /// <summary>
        /// The maximum voltage
        /// </summary>
        private string MaxVoltage;

        /// <summary>
        /// The minimum voltage
        /// </summary>
        private string MinVoltage;

        /// <summary>
        /// The maximum current
        /// </summary>
        private string MaxCurrent;

        /// <summary>
        /// The minimum current
        /// </summary>
        private string MinCurrent;

        /// <summary>
        /// The measured current
        /// </summary>
        private string MeasuredCurrent;


        /// <summary>
        /// The measured voltage
        /// </summary>
        private string MeasuredVoltage;

        /// <summary>
        /// The programmable current
        /// </summary>
        private string ProgCurrent;

        /// <summary>
        /// The programmable voltage
        /// </summary>
        private string ProgVoltage;
        #endregion

        #region  Member Variables

        /// <summary>
        /// The Vmp
        /// </summary>
        private double Vmp;

        /// <summary>
        /// The Voc
        /// </summary>
        private double Voc;

        /// <summary>
        /// The Isc
        /// </summary>
        private double Isc;

        /// <summary>
        /// The Imp
        /// </summary>
        private double Imp;
        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="SASViewModel"/> class.
        /// </summary>
        /// <param name="sASChartViewModel"></param>
        public SASViewModel(SASChartViewModel sASChartViewModel)
        {
            // The chart view model is shared with the chart tab, so every input change and every
            // measurement is pushed into it rather than held here.
            ChartViewModel = sASChartViewModel;
            TabName = Name;
            // This 500 ms interval applies only until InitializeViewModel runs, which sets it to
            // Interval (300 ms).
            TimerInterval = 500;
            // Each timer tick polls the programmed and measured values for the chart. It is
            // separate from the simulation chain, which drives itself through device callbacks.
            OnTimerElapsed = TimerFunction;
        }
        #endregion

        #region Input Validation Functions

        /// <summary>
        /// Performs an action when checking the validity of an input.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>A message to display in case of invalid input, null otherwise</returns>
        private string Validation(string columnName)
        {
            // Validation is called for each property name. Any name other than the four inputs
            // gets null, which means no error.
            if (columnName == nameof(InputImp))
            {
                // An empty field is not reported as an error. IsAllParametersValid still keeps the
                // start control disabled until all four fields parse.
                if (string.IsNullOrEmpty(InputImp))
                {
                    return null;
                }

                if (double.TryParse(InputImp, out double Imp))
                {
                    //Check that the value is in range
                    if (!IsImpValid(Imp))
                    {
                        // The range message is given only when both limit strings are known. If
                        // either is empty, an out-of-range value returns no message here, but it
                        // still blocks start.
                        if (!string.IsNullOrEmpty(MinCurrent) && !string.IsNullOrEmpty(MaxCurrent))
                        {
                            return String.Concat(UserMessages.UserWarnings.CurrentRange, MinCurrent, " ~ ", MaxCurrent);
                        }

                    }
                    else
                    {
                        // The cross-check against Isc runs only once Imp is in range, and only if
                        // Isc currently parses. Otherwise the range message takes priority, or
                        // nothing is compared.
                        if (double.TryParse(InputIsc, out double Isc) && Imp > Isc)
                        {
                            return "Imp should be lower than (or equal to) Isc";
                        }
                    }
                }
                else
                {
                    // In SCPI the words for the maximum and minimum parameters are accepted in
                    // place of a number. In other languages they count as non-numeric.
                    if ((InputImp.ToLower() == MaxParameterPrefix || InputImp.ToLower() == MinParameterPrefix) && (Programming.GetLanguage() == ELanguage.SCPI))
                    {
                        return null;
                    }
                    return UserMessages.UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputIsc))
            {
                if (string.IsNullOrEmpty(InputIsc))
                {
                    return null;
                }
                // Isc has no cross-check here. The Imp <= Isc rule is checked from the Imp side,
                // and RefreshInputsToolTip re-runs it when Isc changes.
                if (double.TryParse(InputIsc, out double Isc))
                {
                    //Check that the value is in range
                    if (!IsIscValid(Isc))
                    {
                        if (!string.IsNullOrEmpty(MinCurrent) && !string.IsNullOrEmpty(MaxCurrent))
                        {
                            return String.Concat(UserMessages.UserWarnings.CurrentRange, MinCurrent, " ~ ", MaxCurrent);
                        }

                    }
                }
                else
                {
                    if ((InputIsc.ToLower() == MaxParameterPrefix || InputIsc.ToLower() == MinParameterPrefix) && (Programming.GetLanguage() == ELanguage.SCPI))
                    {
                        return null;
                    }
                    return UserMessages.UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputVmp))
            {
                if (string.IsNullOrEmpty(InputVmp))
                {
                    return null;
                }
                if (double.TryParse(InputVmp, out double Vmp))
                {
                    //Check that the value is in range
                    if (!IsVmpValid(Vmp))
                    {
                        if (!string.IsNullOrEmpty(MinVoltage) && !string.IsNullOrEmpty(MaxVoltage))
                        {
                            return String.Concat(UserMessages.UserWarnings.VoltageRange, MinVoltage, " ~ ", MaxVoltage);
                        }

                    }
                    else
                    {
                        // Vmp must not exceed Voc. For example, with Voc = 40, Vmp = 45 is
                        // rejected and Vmp = 40 is accepted.
                        if (double.TryParse(InputVoc, out double Voc) && Vmp > Voc)
                        {
                            return "Vmp should be lower then (or equal to) Voc";
                        }
                    }
                }
                else
                {
                    if ((InputVmp.ToLower() == MaxParameterPrefix || InputVmp.ToLower() == MinParameterPrefix) && (Programming.GetLanguage() == ELanguage.SCPI))
                    {
                        return null;
                    }
                    return UserMessages.UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputVoc))
            {
                if (string.IsNullOrEmpty(InputVoc))
                {
                    return null;
                }

                // Voc has no cross-check of its own. The Vmp <= Voc rule is reported on the Vmp
                // field.
                if (double.TryParse(InputVoc, out double Voc))
                {
                    //Check that the value is in range
                    if (!IsVocValid(Voc))
                    {
                        if (!string.IsNullOrEmpty(MinVoltage) && !string.IsNullOrEmpty(MaxVoltage))
                        {
                            return String.Concat(UserMessages.UserWarnings.VoltageRange, MinVoltage, " ~ ", MaxVoltage);
                        }

                    }
                }
                else
                {
                    if ((InputVoc.ToLower() == MaxParameterPrefix || InputVoc.ToLower() == MinParameterPrefix) && (Programming.GetLanguage() == ELanguage.SCPI))
                    {
                        return null;
                    }
                    return UserMessages.UserWarnings.NumbersOnlyMessage;

                }
            }

            // Returning null tells the binding that the field is valid.
            return null;
        }
        #endregion

        #region Inputs Properties

        /// <summary>
        /// The input vmp variable
        /// </summary>
        private string inputVmp;

        /// <summary>
        /// Gets or sets the input vmp.
        /// </summary>
        /// <value>The input vmp.</value>
        public string InputVmp
        {
            get => inputVmp;
            set
            {
                // The raw text is stored even when invalid, so the field shows exactly what was
                // typed and Validation can report it.
                inputVmp = value;
                if (double.TryParse(value, out double Vmp))
                {
                    // Only an in-range value reaches the chart, so the curve never shows a point
                    // beyond the device limits.
                    if (IsVmpValid(Vmp))
                    {
                        ChartViewModel.UpdateVmp(Vmp);
                        UpdateChart();
                    }
                }
                OnPropertyChanged();
                // Start is re-evaluated after every edit, because one field can make another valid
                // or invalid, e.g. lowering Voc below Vmp.
                IsSASStateEnabled = IsAllParametersValid();
                // RefreshInputsToolTip sets these same properties again. IsLocked stops that
                // nested set from refreshing once more, which would otherwise recurse without end.
                if (!IsLocked)
                {
                    IsLocked = true;
                    // This re-runs validation on every input so cross-field messages such as Imp
                    // <= Isc update when the other field changes.
                    RefreshInputsToolTip();
                    IsLocked = false;
                }

            }
        }

        public string VmpWatermark
        {
            get
            {
                return "Set MP voltage";
            }
        }

        /// <summary>
        /// The input voc variable
        /// </summary>
        private string inputVoc;

        /// <summary>
        /// Gets or sets the input voc.
        /// </summary>
        /// <value>The input voc.</value>
        public string InputVoc
        {
            get => inputVoc;
            set
            {
                inputVoc = value;
                if (double.TryParse(value, out double Voc))
                {
                    if (IsVocValid(Voc))
                    {
                        ChartViewModel.UpdateVoc(Voc);
                        UpdateChart();
                    }
                }
                OnPropertyChanged();
                IsSASStateEnabled = IsAllParametersValid();
                if (!IsLocked)
                {
                    IsLocked = true;
                    RefreshInputsToolTip();
                    IsLocked = false;
                }

            }
        }

        public string VocWatermark
        {
            get
            {
                return "Set OC voltage";
            }
        }

        /// <summary>
        /// The input IMP variable
        /// </summary>
        private string inputImp;

        /// <summary>
        /// Gets or sets the input IMP.
        /// </summary>
        /// <value>The input IMP.</value>
        public string InputImp
        {
            get => inputImp;
            set
            {
                inputImp = value;
                if (double.TryParse(value, out double Imp))
                {
                    if (IsImpValid(Imp))
                    {
                        ChartViewModel.UpdateImp(Imp);
                        UpdateChart();
                    }
                }
                OnPropertyChanged();
                IsSASStateEnabled = IsAllParametersValid();
                if (!IsLocked)
                {
                    IsLocked = true;
                    RefreshInputsToolTip();
                    IsLocked = false;
                }

            }
        }

        public string ImpWatermark
        {
            get
            {
                return "Set MP current";
            }
        }

        /// <summary>
        /// The input isc variable
        /// </summary>
        private string inputIsc;

        /// <summary>
        /// Gets or sets the input isc.
        /// </summary>
        /// <value>The input isc.</value>
        public string InputIsc
        {
            get => inputIsc;
            set
            {
                inputIsc = value;
                if (double.TryParse(value, out double Isc))
                {
                    if (IsIscValid(Isc))
                    {
                        ChartViewModel.UpdateIsc(Isc);
                        UpdateChart();
                    }
                }
                OnPropertyChanged();
                IsSASStateEnabled = IsAllParametersValid();
                if (!IsLocked)
                {
                    IsLocked = true;
                    RefreshInputsToolTip();
                    IsLocked = false;
                }

            }
        }

        public string IscWatermark
        {
            get
            {
                return "Set SC current";
            }
        }

        /// <summary>
        /// The SAS on/off variable
        /// </summary>
        private bool sASState;

        /// <summary>
        /// Gets or sets the state of the SAS.
        /// </summary>
        /// <value>
        /// The SAS state.
        /// </value>
        public bool SASState
        {
            get => sASState;
            set
            {
                sASState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The is SAS state enabled variable
        /// </summary>
        private bool isSASStateEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is SAS state enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is SAS state enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsSASStateEnabled
        {
            get => isSASStateEnabled;
            set
            {
                isSASStateEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The is inputs enabled variable
        /// </summary>
        private bool isInputsEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inputs enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is inputs enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsInputsEnabled
        {
            get => isInputsEnabled;
            set
            {
                isInputsEnabled = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The SAS state command variable
        /// </summary>
        private ICommand sASStateCommand;

        /// <summary>
        /// Gets the SAS state command.
        /// </summary>
        /// <value>The SAS state command.</value>
        public ICommand SASStateCommand
        {
            get
            {
                if (sASStateCommand == null)
                {
                    // The command is created on first access and reused afterwards.
                    sASStateCommand = new RelayCommand(SASStateExecute);
                }
                return sASStateCommand;
            }
        }
        #endregion

        #region Commands Implementation

        /// <summary>
        /// SASs the state execute.
        /// </summary>
        /// <param name="a">The a.</param>
        private void SASStateExecute(object a)
        {
            // One command toggles the simulation. SASState is the current on/off binding, so false
            // means start.
            if (!SASState)
            {
                StartSAS();
            }
            else
            {
                StopSAS();
            }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Parses the strings to doubles
        /// </summary>
        private void CreateParameters()
        {
            // double.Parse throws on non-numeric text. This is only reached through StartSAS,
            // which the view allows only when IsSASStateEnabled, i.e. all four fields parse.
            Vmp = double.Parse(InputVmp);
            Voc = double.Parse(InputVoc);
            Isc = double.Parse(InputIsc);
            Imp = double.Parse(InputImp);
        }
        /// <summary>
        /// Deletes the variables
        /// </summary>
        private void DestroyParameters()
        {
            // NaN marks the curve parameters as unset while the simulation is stopped.
            Vmp = double.NaN;
            Voc = double.NaN;
            Isc = double.NaN;
            Imp = double.NaN;
        }

        /// <summary>
        /// Calculates the voltage based on graph and current
        /// </summary>
        /// <param name="Current">The current.</param>
        /// <returns>A double representing the voltage</returns>
        private double CalculateVoltage(double Current)
        {
            // The result is rounded to 3 decimals before it is sent to the device, e.g. 12.34567 V
            // becomes 12.346 V. NaN is passed through unchanged so callers can detect it and skip
            // the set.
            double Voltage = SASHelper.GetV(Current, Vmp, Voc, Isc, Imp);
            if (!double.IsNaN(Voltage))
            {
                Voltage = Math.Round(Voltage, 3);
            }
            return Voltage;
        }

        /// <summary>
        /// Calculates the current based on graph and voltage
        /// </summary>
        /// <param name="Voltage">The voltage.</param>
        /// <returns></returns>
        private double CalculateCurrent(double Voltage)
        {
            // Like CalculateVoltage, this rounds to 3 decimals and leaves NaN as it is, so callers
            // can skip the set.
            double Current = SASHelper.GetI(Voltage, Vmp, Voc, Isc, Imp);
            if (!double.IsNaN(Current))
            {
                Current = Math.Round(Current, 3);
            }
            return Current;
        }

        /// <summary>
        /// Determines whether [is voc valid] [the specified voc].
        /// </summary>
        /// <param name="Voc">The voc.</param>
        /// <returns>
        ///   <c>true</c> if [is voc valid] [the specified voc]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsVocValid(double Voc)
        {
            // Both bounds are inclusive. The minimum is 0 and the maximum comes from the product
            // in InitialClass.
            return Voc <= maxVoltage && Voc >= minVoltage;
        }

        /// <summary>
        /// Determines whether [is MP voltage valid] [the specified MP voltage].
        /// </summary>
        /// <param name="Vmp">The vmp.</param>
        /// <returns>
        ///   <c>true</c> if [is vmp valid] [the specified vmp]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsVmpValid(double Vmp)
        {
            return Vmp <= maxVoltage && Vmp >= minVoltage;
        }

        /// <summary>
        /// Determines whether [is imp valid] [the specified imp].
        /// </summary>
        /// <param name="Imp">The imp.</param>
        /// <returns>
        ///   <c>true</c> if [is imp valid] [the specified imp]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsImpValid(double Imp)
        {
            return Imp <= maxCurrent && Imp >= minCurrent;
        }

        /// <summary>
        /// Determines whether [is Isc valid] [the specified Isc].
        /// </summary>
        /// <param name="Isc">The Isc.</param>
        /// <returns>
        ///   <c>true</c> if [is isc valid] [the specified isc]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsIscValid(double Isc)
        {
            return Isc <= maxCurrent && Isc >= minCurrent;
        }

        /// <summary>
        /// Waits for SAS to stop
        /// </summary>
        private void WaitSAS2Stop()
        {
            // StopSAS clears ContinueRunningSAS, so the callback chain ends at its next step. The
            // loop then polls every 50 ms until the running flag is clear.
            StopSAS();
            while (IsSASRunning)
            {
                Thread.Sleep(50);
            }
            // The toggle is turned off only after the wait, so the view does not show "off" while
            // a step is still pending.
            SASState = false;
        }


        /// <summary>
        /// Refreshes the inputs tool tip.
        /// </summary>
        private void RefreshInputsToolTip()
        {
            // Each input is set to empty and back to its old text. The change notifications make
            // the binding re-query validation for all four fields.
            string Isc = InputIsc;
            InputIsc = string.Empty;
            InputIsc = Isc;
            string Imp = InputImp;

            InputImp = string.Empty;
            InputImp = Imp;
            string Vmp = InputVmp;
            InputVmp = string.Empty;
            InputVmp = Vmp;
            string Voc = InputVoc;
            InputVoc = string.Empty;
            InputVoc = Voc;
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Updates the chart.
        /// </summary>
        private void UpdateChart()
        {
            // The tracker is hidden before redrawing so it does not remain at a point from the old
            // curve.
            ChartViewModel.HideTracker();
            ChartViewModel.RefreshChart();
        }

        /// <summary>
        /// Initializes the class.
        /// </summary>
        /// <param name="ConnectionState">if set to <c>true</c> [connection state].</param>
        private void InitialClass(bool ConnectionState)
        {
            // Device limits are read only when connected. Without a connection the limits stay as
            // they were, and only the inputs and flags are reset.
            if (ConnectionState)
            {
                //Save max value for Voltage and Current
                MaxVoltage = Product.GetMaxVoltage();
                MaxCurrent = Product.GetMaxCurrent();
                // If the limit text does not parse, the numeric bound keeps its previous value
                // while the string shown in messages is still updated.
                if (double.TryParse(MaxVoltage, out double V))
                {
                    maxVoltage = V;
                    ChartViewModel.UpdateMaxVoltge(maxVoltage);
                }

                if (double.TryParse(MaxCurrent, out double C))
                {
                    maxCurrent = C;
                    ChartViewModel.UpdateMaxCurrent(maxCurrent);
                }
                // Both minimums are fixed at 0, so negative voltages and currents are always out
                // of range.
                minVoltage = 0; minCurrent = 0;
                MinVoltage = minVoltage.ToString();
                MinCurrent = minCurrent.ToString();
                // This lets the next timer tick start a polling round.
                ContinueMeasuring = true;
                IsLocked = false;
            }

            // The flags are cleared before the inputs are emptied. Emptying triggers the setters
            // and IsAllParametersValid, which disables start.
            ContinueRunningSAS = false;
            IsSASRunning = false;
            InitialInputs();
        }

        /// <summary>
        /// Initials the inputs.
        /// </summary>
        private void InitialInputs()
        {
            // Setting the inputs through their properties, not the fields, runs the chart and
            // start-state logic for each one.
            InputIsc = string.Empty;
            InputImp = string.Empty;
            InputVmp = string.Empty;
            InputVoc = string.Empty;
            IsInputsEnabled = true;
        }

        /// <summary>
        /// Refreshes SAS chart and measurements
        /// </summary>
        private void RefreshChart()
        {
            ChartViewModel.RefreshChart();
        }

        /// <summary>
        /// Starts the SAS.
        /// </summary>
        private void StartSAS()
        {
            // The flags must be set before ConfigureSASState. The first callback checks
            // ContinueRunningSAS and would end the chain at once if it were still false.
            IsInputsEnabled = false;
            ContinueRunningSAS = true;
            IsSASRunning = true;
            ChartViewModel.ShowWorkingPoints(true);
            ChartViewModel.SatckTrackerState(true);
            // The curve parameters are fixed at start, so edits made while running cannot change
            // the curve. The inputs are disabled as well.
            CreateParameters();
            ConfigureSASState();
        }

        /// <summary>
        /// Stops the SAS.
        /// </summary>
        private void StopSAS()
        {
            // Clearing ContinueRunningSAS makes the next callback in the chain stop instead of
            // sending another query.
            ContinueRunningSAS = false;
            IsSASRunning = false;
            IsInputsEnabled = true;
            ChartViewModel.ShowWorkingPoints(false);
            ChartViewModel.ClearChart();
            ChartViewModel.SatckTrackerState(false);
            DestroyParameters();
        }

        /// <summary>
        /// Queries the MEASure voltage or current.
        /// </summary>
        /// <param name="IsCVMode">if set to <c>true</c> [is cv mode].</param>
        private void GetValue(bool IsCVMode)
        {
            // In CV mode the current is measured and a voltage is set from the curve. In CC mode
            // the voltage is measured and a current is set.
            if (IsCVMode)
            {
                Programming.QueryMEASureCURRent(GetInteractiveMsgOptin(QueryMEASureCURRentCallback));
            }
            else
            {
                Programming.QueryMEASureVOLTage(GetInteractiveMsgOptin(QueryMEASureVOLTageCallback));
            }
        }

        /// <summary>
        /// Queries the output mode callback.
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        private void QueryOUTPutMODECallback(IReceivedMessage receivedMessage)
        {
            // This is the head of the simulation cycle: output mode, then measurement, then set,
            // then output mode again. Each step is started from the previous step's callback.
            if (ContinueRunningSAS)
            {
                if (receivedMessage != null)
                {
                    var qReceivedMessage = receivedMessage as ReceivedQueryMessage;
                    if (qReceivedMessage != null)
                    {
                        string Value = qReceivedMessage.GetAnswer();
                        // Empty or whitespace answers skip the mode checks and go straight to
                        // another mode query.
                        if (!string.IsNullOrEmpty(Value) && !string.IsNullOrWhiteSpace(Value))
                        {
                            Value = Value.Trim().ToLower();
                            if (Value == "cv")
                            {
                                GetValue(true);
                                return;
                            }
                            else if (Value == "cc")
                            {
                                GetValue(false);
                                return;
                            }
                            else if (Value == Off)
                            {
                                return;
                            }
                        }
                    }
                }
                // An unreadable or unknown answer does not end the cycle. The mode is queried
                // again.
                ConfigureSASState();
            }
            else
            {
                // The cycle ends only here or in the other callbacks once a stop is requested,
                // which clears the running flag.
                IsSASRunning = false;
            }
        }

        /// <summary>
        /// Sets SAS state again if its still running
        /// </summary>
        private void ConfigureSASState()
        {
            // Each pass asks for the output mode again because the device may change between CV
            // and CC while running.
            Programming.QueryOUTPutMODE(GetInteractiveMsgOptin(QueryOUTPutMODECallback));
        }

        private bool IsAllParametersValid()
        {
            // All four fields must parse. One empty or non-numeric field disables start.
            if (double.TryParse(InputImp, out double Imp) && double.TryParse(InputIsc, out double Isc) && double.TryParse(InputVmp, out double Vmp) && double.TryParse(InputVoc, out double Voc))
            {
                // scenario:  maxV=1, minV=0, MPV=30, VOC=40 -- from the UI NUMBER input it is possible to put MPV possible at 30 when the device can't set lower
                if (IsVocValid(Voc) && IsVmpValid(Vmp) && IsIscValid(Isc) && IsImpValid(Imp))
                {
                    // Example: Vmp = 30, Voc = 40, Imp = 2, Isc = 2.5 passes. Vmp = 45 with Voc =
                    // 40 fails.
                    if (Vmp <= Voc && Imp <= Isc)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Processes the answer for PROGRAMMED voltage obtained from programmable load 
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateProgVoltage(IReceivedMessage Answer)
        {
            ReceivedQueryMessage aMessage = Answer as ReceivedQueryMessage;
            if (aMessage != null)
            {
                string aString = aMessage.GetAnswer();
                // An empty answer leaves the last programmed voltage and the chart unchanged.
                if (!string.IsNullOrEmpty(aString))
                {
                    if (ProgVoltage != aString)
                    {
                        ProgVoltage = aString;
                    }
                    else
                    {
                        ProgVoltage = aString;
                    }
                    // Only a numeric answer reaches the chart, so a non-numeric reply is stored
                    // but not plotted.
                    if (double.TryParse(ProgVoltage, out double Voltage))
                    {
                        ChartViewModel.UpdateProgrammedVoltage(Voltage);
                    }
                }
            }
        }

        /// <summary>
        /// Processes the answer for Measured voltage obtained from programmable load 
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateMeasuredVoltage(IReceivedMessage Answer)
        {
            ReceivedQueryMessage aMessage = Answer as ReceivedQueryMessage;
            if (aMessage != null)
            {
                string aString = aMessage.GetAnswer();
                if (!string.IsNullOrEmpty(aString))
                {
                    // A non-numeric measurement is ignored completely, so the stored text and the
                    // chart stay in step.
                    if (double.TryParse(aString, out double Voltage))
                    {
                        if (MeasuredVoltage != aString)
                        {
                            MeasuredVoltage = aString;

                        }
                        else
                        {
                            MeasuredVoltage = aString;
                        }

                        ChartViewModel.UpdateMeasuredVoltage(Voltage);
                    }

                }
            }

        }

        /// <summary>
        /// Queries the MEASure VOLTage callback.
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        private void QueryMEASureVOLTageCallback(IReceivedMessage receivedMessage)
        {
            if (ContinueRunningSAS)
            {
                if (receivedMessage != null)
                {
                    var qReceivedMessage = receivedMessage as ReceivedQueryMessage;
                    if (qReceivedMessage != null)
                    {
                        string Value = qReceivedMessage.GetAnswer();
                        if (!string.IsNullOrEmpty(Value) && !string.IsNullOrWhiteSpace(Value))
                        {
                            Value = Value.Trim();
                            // A measurement that cannot be parsed, or a point outside the curve
                            // that gives NaN, does not stop the cycle. It falls through to a new
                            // mode query.
                            if (double.TryParse(Value, out double MVoltage))
                            {
                                // Get the current correspondent to the voltage value
                                double Current = CalculateCurrent(MVoltage);
                                if (!double.IsNaN(Current))
                                {
                                    // The value is sent as text in the invariant culture's number
                                    // format.
                                    Programming.SetCURRent(Current.ToString(CultureInfo.InvariantCulture), GetInteractiveMsgOptin(SetMessageAnsweredCallback));
                                    return;
                                }
                            }
                        }
                    }
                }
                ConfigureSASState();
            }
            else
            {
                IsSASRunning = false;
            }
        }

        /// <summary>
        /// Sets the message answered callback.
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        private void SetMessageAnsweredCallback(IReceivedMessage receivedMessage)
        {
            if (ContinueRunningSAS)
            {
                if (receivedMessage != null)
                {
                    var sReceivedMessage = receivedMessage as ReceivedSetMessage;
                    // Only a set confirmation continues the cycle. Any other reply, or none, ends
                    // it and clears the running flag.
                    if (sReceivedMessage != null)
                    {
                        ConfigureSASState();
                        return;
                    }
                }
            }
            IsSASRunning = false;
        }

        /// <summary>
        /// Processes the answer for PROGRAMMED Current obtained from programmable load 
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateProgCurrent(IReceivedMessage Answer)
        {
            ReceivedQueryMessage aMessage = Answer as ReceivedQueryMessage;
            if (aMessage != null)
            {
                string aString = aMessage.GetAnswer();
                // An empty answer leaves the last programmed current and the chart unchanged.
                if (!string.IsNullOrEmpty(aString))
                {
                    if (ProgCurrent != aString)
                    {
                        ProgCurrent = aString;
                    }
                    else
                    {
                        ProgCurrent = aString;
                    }

                    if (double.TryParse(ProgCurrent, out double Current))
                    {
                        ChartViewModel.UpdateProgrammedCurrent(Current);
                    }
                }
            }
        }

        /// <summary>
        /// Processes the answer for Measured Current obtained from programmable load 
        /// </summary>
        /// <param name="Answer">The answer.</param>
        protected void UpdateMeasuredCurrent(IReceivedMessage Answer)
        {
            ReceivedQueryMessage aMessage = Answer as ReceivedQueryMessage;
            if (aMessage != null)
            {
                string aString = aMessage.GetAnswer();
                if (!string.IsNullOrEmpty(aString))
                {
                    if (double.TryParse(aString, out double Current))
                    {
                        if (MeasuredCurrent != aString)
                        {
                            MeasuredCurrent = aString;
                        }
                        else
                        {
                            MeasuredCurrent = aString;
                        }

                        ChartViewModel.UpdateMeasuredCurrent(Current);
                    }
                }
            }
            // The measured current is the last of the four queries in each timer round. Its
            // callback re-arms ContinueMeasuring, even on a bad answer, so the next round starts
            // only after this reply.
            ContinueMeasuring = true;
        }

        /// <summary>
        /// Queries the MEASure current callback.
        /// </summary>
        /// <param name="receivedMessage">The received message.</param>
        private void QueryMEASureCURRentCallback(IReceivedMessage receivedMessage)
        {
            if (ContinueRunningSAS)
            {
                if (receivedMessage != null)
                {
                    var qReceivedMessage = receivedMessage as ReceivedQueryMessage;
                    if (qReceivedMessage != null)
                    {
                        string Value = qReceivedMessage.GetAnswer();
                        if (!string.IsNullOrEmpty(Value) && !string.IsNullOrWhiteSpace(Value))
                        {
                            Value = Value.Trim();
                            // If the current cannot be parsed or the curve gives NaN, the cycle
                            // continues with a new mode query instead of a set.
                            if (double.TryParse(Value, out double MCurrent))
                            {
                                // Get the voltage correspondent to the current value
                                double Voltage = CalculateVoltage(MCurrent);
                                if (!double.IsNaN(Voltage))
                                {
                                    // The value is sent as text in the invariant culture's number
                                    // format.
                                    Programming.SetVOLTage(Voltage.ToString(CultureInfo.InvariantCulture), GetInteractiveMsgOptin(SetMessageAnsweredCallback));
                                    return;
                                }
                            }
                        }
                    }
                }
                ConfigureSASState();
            }
            else
            {
                IsSASRunning = false;
            }
        }

        /// <summary>
        /// Timers the function.
        /// </summary>
        /// <param name="a">a.</param>
        private void TimerFunction(Object a)
        {
            // The flag allows only one round of polling queries at a time. Ticks that arrive while
            // a round is still pending are skipped.
            if (ContinueMeasuring)
            {

                ContinueMeasuring = false;
                RefreshChart();
                // These queries are non-interactive and update the chart only. The simulation
                // cycle uses its own interactive queries.
                Programming.QueryVOLTage(GetNonInteractiveMsgOptin(UpdateProgVoltage));
                Programming.QueryCURRent(GetNonInteractiveMsgOptin(UpdateProgCurrent));
                Programming.QueryMEASureVOLTage(GetNonInteractiveMsgOptin(UpdateMeasuredVoltage));
                Programming.QueryMEASureCURRent(GetNonInteractiveMsgOptin(UpdateMeasuredCurrent));
            }
        }

        /// <summary>
        /// Fires the is activated changed.
        /// </summary>
        /// <param name="e">The <see cref="TabStateEvent"/> instance containing the event data.</param>
        protected override async Task FireIsActivatedChanged(TabStateEvent e)
        {
            if (e.IsActive)
            {
                // The chart is initialised each time the tab becomes active.
                await ChartViewModel.InitializeViewModel();
            }
            else
            {
                // Leaving the tab while running needs confirmation. Refusing keeps the tab open
                // and the simulation running.
                if (IsSASRunning)
                {
                    if (await NotifyDialogMessageYesNo("Solar Array Simulator is running", "Do you want to stop the Solar Array Simulator?"))
                    {
                        WaitSAS2Stop();
                    }
                    else
                    {
                        e.Refuse = true;
                    }
                }
            }
            // The base handler is always called, with Refuse possibly set, so it decides whether
            // the tab actually changes.
            await base.OnActivatedChanged(this, e);
        }

        /// <summary>
        /// Fires the on connection change.
        /// </summary>
        /// <param name="e">The <see cref="VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs.ConnectionStatusEventArgs"/> instance containing the event data.</param>
        protected override void FireOnConnectionChange(VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs.ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            // On disconnect the simulation is stopped without asking, since no further device
            // replies can be expected.
            if (!e.IsConnected)
            {
                WaitSAS2Stop();
            }
        }

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // This replaces the 500 ms set in the constructor with the 300 ms refresh interval.
            TimerInterval = Interval;
            // The limits must be loaded before validation is registered, so range checks never run
            // against unset bounds.
            InitialClass(true);
            AddValidationDelegate(Validation);

        }
        #endregion
    }
}
