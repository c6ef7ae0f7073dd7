/*
 * Backs a constant-power tab for a DC supply: the user types voltage, current and power as
 * strings, Validation checks them against limits read from Product, and the set commands send them
 * through Programming. Each accepted set is followed by a query whose Update* callback refreshes
 * the programmed readback text and pushes the parsed number into ChartViewModel. The
 * constant-power toggle first clears the instrument's error queue, then sends On or Off and
 * re-queries the state. Derived classes poll with the same Update* callbacks and gate their timer
 * on HasAllQueriesReceived, which InitialClass arms and UpdateConstantPowerState re-arms.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Delegates;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.ConstantPower.GenesysPlus
{
    /// <summary>
    /// Derived classes assign the timer callback; this base supplies the Update* handlers that
    /// their polling answers are routed into.
    /// </summary>
    abstract internal class BaseGenesysPlusSCPIConstantPowerViewModel : BaseDCViewModel
    {
        #region Private fields
        /// <summary>
        /// Power limits, filled by InitialClass; kept as strings so Validation can both parse them
        /// and paste them into the range warning.
        /// </summary>
        private string MaxPower;
        private string MinPower;
        private const string Name = "Constant Power";
        /// <summary>
        /// Nullable snapshot of ConstantPowerState taken when the toggle is pressed;
        /// SendConstantPowerState sends On only when it is false and Off when it is true or null.
        /// </summary>
        bool? TempConstantPowerState = false;

        private const int EmptyLine = 0;
        /*Constants*/
        private const int RoundNumberDigits = 2;

        /// <summary>
        /// Handed to TimerInterval in InitializeViewModel as the polling period.
        /// </summary>
        private const int Interval = 300;

        /// <summary>
        /// Shared chart that receives every programmed and measured number parsed here.
        /// </summary>
        public ConstantPowerChartViewModel ChartViewModel { get; private set; }

        /// <summary>
        /// Assistant variable for timer to work inside event subscription correctly
        /// </summary>
        protected bool HasAllQueriesReceived;

        #region Range Fields Strings

        //For Voltage range
        private string MaxVoltage;
        /// <summary>
        /// Set to "0" by InitialClass and used both as the lower bound and in the warning text.
        /// </summary>
        private string MinVoltage;

        //For Current range
        private string MaxCurrent;
        /// <summary>
        /// Only shown in the warning text; IsCurrentInAcceptedRange uses a fixed 0.0 lower bound
        /// instead.
        /// </summary>
        private string MinCurrent;

        #endregion Programmed Voltage & Current

        #region Monitored Voltage & Current

        /// <summary>
        /// Last measured answers as received; only numeric answers are stored, and the chart gets
        /// the parsed value.
        /// </summary>
        private string MeasuredCurrent;
        private string MeasuredVoltage;

        #endregion Monitored Voltage & Current

        #region Input or Programmed Voltage, Current and Constant Power

        /// <summary>
        /// input* fields hold what the user typed; prog* fields hold the instrument's readback.
        /// </summary>
        private string inputVoltage;
        private string progVoltage;
        private string inputCurrent;
        private string progCurrent;
        private string inputConstantPower;
        private string progConstantPower;

        #endregion Voltage, Current and constant power Values

        /*Commands*/

        #region Constant Power Part

        private bool constantPowerState;
        /// <summary>
        /// Backs the toggle's enabled state; false while a state change is in flight.
        /// </summary>
        private bool constantPowerStateEnabled;

        private ICommand setConstantPowerCommand;
        private ICommand constantPowerStateCommand;

        #region Set Voltage, Current and Constant Power

        private ICommand setVoltageCommand;
        private ICommand setCurrentCommand;
        #endregion
        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Only stores the chart and tab name; the limits stay unset until InitialClass runs.
        /// </summary>
        public BaseGenesysPlusSCPIConstantPowerViewModel(ConstantPowerChartViewModel genesysPlusSCPIConstantPowerViewModel)
        {
            ChartViewModel = genesysPlusSCPIConstantPowerViewModel;
            TabName = Name;
        }

        /// <summary>
        /// Returns null when the named input is valid or empty, otherwise a warning. Example:
        /// MaxPower "1500" and InputConstantPower "1600" returns InputConstantPowerRange + "0 ~
        /// 1500".
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputConstantPower))
            {
                // Empty input is accepted so the boxes blanked by InitialInputs show no error.
                if (string.IsNullOrEmpty(InputConstantPower))
                    return null;
                double InputConstantPowerNum;
                if (double.TryParse(InputConstantPower, out InputConstantPowerNum))
                {
                    double MinPowerNum, MaxPowerNum;
                    // If either power bound does not parse, for example before InitialClass, no
                    // range check is made.
                    if (double.TryParse(MinPower, out MinPowerNum) && double.TryParse(MaxPower, out MaxPowerNum))
                    {
                        if (InputConstantPowerNum < MinPowerNum || InputConstantPowerNum > MaxPowerNum)
                            return UserWarnings.InputConstantPowerRange + MinPower + " ~ " + MaxPower;
                    }
                }
                else if (InputConstantPower.ToLower() == MaxParameterPrefix || InputConstantPower.ToLower() == MinParameterPrefix)
                {
                    // The max/min keywords, compared in lower case, are accepted only when the
                    // programming language is SCPI.
                    if (Programming.GetLanguage() == ELanguage.SCPI)
                        return null;
                    else
                        return UserWarnings.NumbersOnlyMessage;
                }
                else
                    return UserWarnings.NumbersOnlyMessage;
            }
            else if (columnName == nameof(InputVoltage))
            {
                if (string.IsNullOrEmpty(InputVoltage))
                    return null;
                double InputVoltageNum;
                if (double.TryParse(InputVoltage, out InputVoltageNum))
                {
                    // An out-of-range value gives no warning when a bound is empty; it falls
                    // through to the final null.
                    if (!IsVoltageInAcceptedRange(InputVoltageNum))
                        if (!string.IsNullOrEmpty(MinVoltage) && !string.IsNullOrEmpty(MaxVoltage))
                            return UserWarnings.VoltageRange + MinVoltage + " ~ " + MaxVoltage;
                }
                else if (InputVoltage.ToLower() == MaxParameterPrefix || InputVoltage.ToLower() == MinParameterPrefix)
                {
                    if (Programming.GetLanguage() == ELanguage.SCPI)
                        return null;
                    else
                        return UserWarnings.NumbersOnlyMessage;
                }
                else
                    return UserWarnings.NumbersOnlyMessage;
            }
            else if (columnName == nameof(InputCurrent))
            {
                if (string.IsNullOrEmpty(InputCurrent))
                    return null;
                double InputCurrentNum;
                if (double.TryParse(InputCurrent, out InputCurrentNum))
                {
                    // Same pattern as voltage, but the lower bound inside IsCurrentInAcceptedRange
                    // is 0.0, not MinCurrent.
                    if (!IsCurrentInAcceptedRange(InputCurrentNum))
                        if (!string.IsNullOrEmpty(MinCurrent) && !string.IsNullOrEmpty(MaxCurrent))
                            return UserWarnings.CurrentRange + MinCurrent + " ~ " + MaxCurrent;
                }
                else if (InputCurrent.ToLower() == MaxParameterPrefix || InputCurrent.ToLower() == MinParameterPrefix)
                {
                    if (Programming.GetLanguage() == ELanguage.SCPI)
                        return null;
                    else
                        return UserWarnings.NumbersOnlyMessage;
                }
                else
                    return UserWarnings.NumbersOnlyMessage;
            }
            // Reached for any other column name and for every accepted value.
            return null;
        }

        /// <summary>
        /// Setters raise change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public string InputVoltage
        {
            get => inputVoltage;
            set
            {
                inputVoltage = value;
                OnPropertyChanged(nameof(InputVoltage));
            }
        }
        public string ProgVoltage
        {
            get => progVoltage;
            set
            {
                progVoltage = value;
                OnPropertyChanged(nameof(ProgVoltage));
            }
        }
        /// <summary>
        /// Placeholder text for the empty input box.
        /// </summary>
        public string InputVoltageWatermark => "Set voltage";
        public string InputCurrent
        {
            get => inputCurrent;
            set
            {
                inputCurrent = value;
                OnPropertyChanged(nameof(InputCurrent));
            }
        }
        public string ProgCurrent
        {
            get => progCurrent;
            set
            {
                progCurrent = value;
                OnPropertyChanged(nameof(ProgCurrent));
            }
        }
        public string InputCurrentWatermark => "Set current";
        public string InputConstantPower
        {
            get => inputConstantPower;
            set
            {
                inputConstantPower = value;
                OnPropertyChanged(nameof(InputConstantPower));
            }
        }
        public string ProgConstantPower
        {
            get => progConstantPower;
            set
            {
                progConstantPower = value;
                OnPropertyChanged(nameof(ProgConstantPower));
            }
        }
        public string InputConstantPowerWatermark => "Set constant power";

        /// <summary>
        /// Setting the Constant Power state
        /// </summary>
        public bool ConstantPowerState
        {
            get => constantPowerState;
            set
            {
                constantPowerState = value;
                OnPropertyChanged(nameof(ConstantPowerState));
            }
        }

        /// <summary>
        /// Set false by SendConstantPowerState and back to true when the set answer arrives or the
        /// error queue does not clear.
        /// </summary>
        public bool ConstantPowerStateEnabled
        {
            get => constantPowerStateEnabled;
            set
            {
                constantPowerStateEnabled = value;
                OnPropertyChanged(nameof(ConstantPowerStateEnabled));
            }
        }
        #endregion

        #region ICommand

        /// <summary>
        /// The RelayCommand is created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand SetConstantPowerCommand
        {
            get
            {
                if (setConstantPowerCommand == null)
                {
                    setConstantPowerCommand = new RelayCommand(SetConstantPowerExecute);
                }

                return setConstantPowerCommand;
            }
        }

        /// <summary>
        /// Hides the chart tracker, then sends the raw input text, which may be a max/min keyword;
        /// IsSetPOWerAccepted handles the reply.
        /// </summary>
        void SetConstantPowerExecute(object parameter)
        {
            ClearTracker();
            Programming.SetPOWer(InputConstantPower, GetInteractiveMsgOptin(IsSetPOWerAccepted));
        }

        /// <summary>
        /// Only an accepted set message triggers the readback query; null, other message types or
        /// rejection leave ProgConstantPower unchanged.
        /// </summary>
        void IsSetPOWerAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Place)
                {
                    if (Place.IsCommandAccepted())
                    {
                        //Query the instrument in the case of setting POWer
                        Programming.QueryPOWer(
                            GetInteractiveMsgOptin(UpdateProgConstantPowerValue)
                            );
                    }
                }
            }
        }

        public ICommand ConstantPowerStateCommand
        {
            get
            {
                if (constantPowerStateCommand == null)
                {
                    constantPowerStateCommand = new RelayCommand(ConstantPowerStateExecute);
                }

                return constantPowerStateCommand;
            }
        }

        /// <summary>
        /// The snapshot is taken before SendConstantPowerState awaits, so the direction sent does
        /// not follow later changes to ConstantPowerState.
        /// </summary>
        void ConstantPowerStateExecute(object parameter)
        {
            ClearTracker();
            TempConstantPowerState = ConstantPowerState;
            SendConstantPowerState();
        }

        /// <summary>
        /// The toggle stays disabled from the start of this method until IsSetPOWerSTATeAccepted
        /// runs. If the error queue does not clear, no command is sent and the toggle is
        /// re-enabled here.
        /// </summary>
        private async void SendConstantPowerState()
        {
            ConstantPowerStateEnabled = false;
            // The set is sent only if ClearSystemError reports an empty queue.
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                MessageOptions options = GetInteractiveMsgOptin(IsSetPOWerSTATeAccepted);
                if (TempConstantPowerState == false)
                    Programming.SetPOWerSTATe(On, options);
                else
                    Programming.SetPOWerSTATe(Off, options);
            }
            else
            {
                // No command was sent, so nothing else would re-enable the toggle.
                ConstantPowerStateEnabled = true;
            }
        }

        /// <summary>
        /// On acceptance the state is re-queried and the snapshot cleared; on rejection
        /// TempConstantPowerState keeps its value, so SendConstantPowerState, passed to
        /// WhichAdvancedFunctionIsOn, sends the same direction again.
        /// </summary>
        void IsSetPOWerSTATeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Place)
                {
                    if (Place.IsCommandAccepted())
                    {
                        //Query the instrument in the case of setting POWer
                        Programming.QueryPOWerSTATe(
                            GetInteractiveMsgOptin(UpdateConstantPowerState)
                            );
                        // Cleared after the query is issued; a later SendConstantPowerState
                        // without a new toggle press would send Off.
                        TempConstantPowerState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendConstantPowerState, EAdvancedFunction.ConstantPower);
                    }
                }
            }
            // Re-enabled in every case, including a null or non-set answer.
            ConstantPowerStateEnabled = true;
        }

        public ICommand SetVoltageCommand
        {
            get
            {
                if (setVoltageCommand == null)
                {
                    setVoltageCommand = new RelayCommand(SetVoltageExecute);
                }

                return setVoltageCommand;
            }
        }

        /// <summary>
        /// Hides the tracker and sends the typed text; IsSetVOLTageAccepted re-queries the voltage
        /// only if the set is accepted.
        /// </summary>
        void SetVoltageExecute(object parameter)
        {
            ClearTracker();
            Programming.SetVOLTage(InputVoltage, GetInteractiveMsgOptin(IsSetVOLTageAccepted));
        }

        void IsSetVOLTageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Place)
                {
                    if (Place.IsCommandAccepted())
                    {
                        //Query the instrument in the case of setting Voltage
                        Programming.QueryVOLTage(
                            GetInteractiveMsgOptin(UpdateProgVoltage)
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Inclusive range check. Example: MaxVoltage "60" gives true for 60.0 and false for 60.01;
        /// if either bound does not parse the result is false.
        /// </summary>
        private bool IsVoltageInAcceptedRange(double Voltage)
        {
            double MaxVoltageNum;
            if (double.TryParse(MaxVoltage, out MaxVoltageNum))
            {
                if (MaxVoltageNum >= Voltage)
                {
                    double MinVoltageNum;
                    if (double.TryParse(MinVoltage, out MinVoltageNum))
                    {
                        if (MinVoltageNum <= Voltage)
                            return true;
                    }
                }

            }
            return false;
        }

        public ICommand SetCurrentCommand
        {
            get
            {
                if (setCurrentCommand == null)
                {
                    setCurrentCommand = new RelayCommand(SetCurrentExecute);
                }

                return setCurrentCommand;
            }
        }

        /// <summary>
        /// Same flow as voltage: tracker hidden, text sent, IsSetCURRentAccepted re-queries on
        /// acceptance.
        /// </summary>
        void SetCurrentExecute(object parameter)
        {
            ClearTracker();
            Programming.SetCURRent(InputCurrent, GetInteractiveMsgOptin(IsSetCURRentAccepted));
        }

        void IsSetCURRentAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage Place)
                {
                    if (Place.IsCommandAccepted())
                    {
                        //Query the instrument in the case of setting Current
                        Programming.QueryCURRent(
                            GetInteractiveMsgOptin(UpdateProgCurrent)
                            );
                    }
                }
            }
        }
        /// <summary>
        /// Range is 0.0 to MaxCurrent inclusive; -0.1 gives false, and an unparseable MaxCurrent
        /// gives false for every value.
        /// </summary>
        private bool IsCurrentInAcceptedRange(double Value)
        {
            double MaxCurrentNum;
            if (double.TryParse(MaxCurrent, out MaxCurrentNum))
            {
                if (MaxCurrentNum >= Value)
                {
                    if (0.0 <= Value)
                        return true;
                }

            }
            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called after constructor and after product connection.
        /// </summary>
        private void InitialClass(bool ConnectionState)
        {
            // With ConnectionState false the limits keep their previous values; only the inputs
            // are blanked and the flags cleared.
            if (ConnectionState)
            {
                MaxVoltage = Product.GetMaxVoltage();
                MaxCurrent = Product.GetRatedCurrent();

                // Lower bounds are fixed at zero.
                MinVoltage = 0.ToString();
                MinCurrent = 0.ToString();

                MaxPower = Product.GetMaxPower();
                MinPower = 0.ToString();

                // Rated current is parsed with the invariant culture and max voltage with the
                // current culture; the chart limits are set only if both parse.
                if (double.TryParse(Product.GetRatedCurrent(), NumberStyles.Float, CultureInfo.InvariantCulture, out double RatedCurrent) && double.TryParse(Product.GetMaxVoltage(), out double MaxVoltageVal))
                {
                    ChartViewModel.SetRatedCurrent(RatedCurrent);
                    ChartViewModel.SetMaxVoltage(MaxVoltageVal);
                }
            }

            //InputBox Blank Strings
            InitialInputs();

            // Arms polling so the first timer tick sends queries; the toggle is enabled together
            // with it.
            HasAllQueriesReceived = ConnectionState;
            ConstantPowerStateEnabled = ConnectionState;

        }

        /// <summary>
        /// Blanks both inputs and readbacks, raising change notification for each.
        /// </summary>
        private void InitialInputs()
        {
            InputConstantPower = string.Empty;
            ProgConstantPower = string.Empty;
            ProgCurrent = string.Empty;
            ProgVoltage = string.Empty;
            InputVoltage = string.Empty;
            InputCurrent = string.Empty;
        }

        protected void RefreshChart()
        {
            ChartViewModel.RefreshChart();
        }
        #region Query Update

        #region Constant Power

        /// <summary>
        /// Updates only when the answer is numeric and either differs from the shown value or the
        /// shown value is not a number. Example: shown "100", answer "1.00E+02" parses to the same
        /// value, so the text stays "100" and the chart is not updated.
        /// </summary>
        protected void UpdateProgConstantPowerValue(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Place)
            {
                var ProgConstantPowerStr = Place.GetAnswer();

                if (double.TryParse(ProgConstantPowerStr, out double ProgConstantPowerVal))
                {
                    if (double.TryParse(ProgConstantPower, out double _))
                    {
                        if (ProgConstantPowerVal != double.Parse(ProgConstantPower))
                        {
                            ProgConstantPower = ProgConstantPowerVal.ToString();
                            ChartViewModel.UpdateConstantPower(ProgConstantPowerVal);
                        }
                    }
                    else
                    {
                        ProgConstantPower = ProgConstantPowerVal.ToString();

                        ChartViewModel.UpdateConstantPower(ProgConstantPowerVal);
                    }

                }
            }

        }

        /// <summary>
        /// Accepts off/0 and on/1 after lowering case; any other answer leaves ConstantPowerState
        /// unchanged but still pushes it to the chart.
        /// </summary>
        protected void UpdateConstantPowerState(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage Place)
                {
                    string CPStatus = Place.GetAnswer();
                    if (CPStatus != null)
                    {
                        CPStatus = CPStatus.ToLower();
                        if (CPStatus == Off || CPStatus == "0")
                            ConstantPowerState = false;
                        else if (CPStatus == On || CPStatus == "1")
                            ConstantPowerState = true;
                        ChartViewModel.UpdateConstantPowerState(ConstantPowerState);
                    }
                }
            }

            // Always re-arms polling, even on a null or non-query answer, so a missed reply cannot
            // stop the timer for good.
            HasAllQueriesReceived = true;

        }


        #endregion

        #region Voltage & Current

        /// <summary>
        /// The answer is stored verbatim, whether or not it changed; the chart is updated only if
        /// it parses as a number.
        /// </summary>
        protected void UpdateProgVoltage(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Place)
            {
                var ProgVoltageStr = Place.GetAnswer();

                if (!string.IsNullOrEmpty(ProgVoltageStr))
                {
                    if (ProgVoltage != ProgVoltageStr)
                    {
                        ProgVoltage = ProgVoltageStr;
                    }
                    else
                    {
                        ProgVoltage = ProgVoltageStr;
                    }
                    if (double.TryParse(ProgVoltage, out double ProgVoltageVal))
                    {
                        ChartViewModel.UpdateProgrammedVoltage(ProgVoltageVal);
                    }

                }
            }

        }

        /// <summary>
        /// Unlike the programmed values, a non-numeric measurement is not stored at all.
        /// </summary>
        protected void UpdateMeasuredVoltage(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Place)
            {
                string MeasuredVoltageStr = Place.GetAnswer();

                if (!string.IsNullOrEmpty(MeasuredVoltageStr))
                {
                    if (double.TryParse(MeasuredVoltageStr, out double MeasuredVoltageVal))
                    {
                        if (MeasuredVoltage != MeasuredVoltageStr)
                        {
                            MeasuredVoltage = MeasuredVoltageStr;
                        }
                        else
                        {
                            MeasuredVoltage = MeasuredVoltageStr;
                        }

                        ChartViewModel.UpdateMeasuredVoltage(MeasuredVoltageVal);
                    }
                }
            }

        }

        protected void UpdateProgCurrent(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Place)
            {
                var ProgCurrentStr = Place.GetAnswer();

                if (!string.IsNullOrEmpty(ProgCurrentStr))
                {
                    if (ProgCurrent != ProgCurrentStr)
                    {
                        ProgCurrent = ProgCurrentStr;
                    }
                    else
                    {
                        ProgCurrent = ProgCurrentStr;
                    }

                    if (double.TryParse(ProgCurrent, out double ProgCurrentVal))
                    {
                        ChartViewModel.UpdateProgrammedCurrent(ProgCurrentVal);
                    }
                }
            }

        }

        protected void UpdateMeasuredCurrent(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Place)
            {
                string MeasuredCurrentStr = Place.GetAnswer();

                if (!string.IsNullOrEmpty(MeasuredCurrentStr))
                {
                    if (double.TryParse(MeasuredCurrentStr, out double MeasuredCurrentVal))
                    {
                        if (MeasuredCurrent != MeasuredCurrentStr)
                        {
                            MeasuredCurrent = MeasuredCurrentStr;
                        }
                        else
                        {
                            MeasuredCurrent = MeasuredCurrentStr;
                        }

                        ChartViewModel.UpdateMeasuredCurrent(MeasuredCurrentVal);
                    }
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Called before each user command so a stale tracker is not left on the chart.
        /// </summary>
        private void ClearTracker()
        {
            ChartViewModel.HideTracker();
        }


        #endregion

        #region Override BaseViewModel Methods

        /// <summary>
        /// Order matters: base setup first, then the timer period, then InitialClass(true), which
        /// arms HasAllQueriesReceived, and last the validation delegate.
        /// </summary>
        public override async Task InitializeViewModel()
        {

            await base.InitializeViewModel();

            ChartViewModel.SatckTrackerState(true);
            TimerInterval = Interval;

            // Always passes true here, so the limits are read from Product on every
            // initialization.
            InitialClass(true);

            AddValidationDelegate(Validation);
        }


        #endregion

    }

}
