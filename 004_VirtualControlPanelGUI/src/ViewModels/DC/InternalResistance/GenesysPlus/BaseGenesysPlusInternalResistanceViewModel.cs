/*
 * Backs the internal-resistance tab for GenesysPlus supplies. It validates typed resistance,
 * voltage and current, sends each one as a set command, and, once the device accepts it, queries
 * the value back into the Prog properties and the chart. The on/off toggle first checks the error
 * queue before its set command and stays disabled until an answer arrives. Polling lives in the
 * derived classes, which use HasAllQueriesReceived as a gate so that a new round starts only after
 * the previous round's state reply is handled. InitializeViewModel sets the 500 ms timer period,
 * reads the device limits used by validation, opens the gate and registers Validation.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.Delegates;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;
using FenleVik.WindowsHelpers;

namespace VirtualControlPanel.GUI.ViewModels.DC.InternalResistance.GenesysPlus
{
    internal abstract class BaseGenesysPlusInternalResistanceViewModel : BaseDCViewModel
    {

        /// <summary>
        /// Toggle value captured when the user clicks. SendInternalResistanceState sends On when it
        /// is false and Off otherwise, and it is set to null once the device accepts the change.
        /// </summary>
        private bool? TempInternalResistanceState = false;

        private const string Name = "Internal Resistance";
        /// <summary>
        /// Accepted range for typed internal resistance, inclusive at both ends.
        /// </summary>
        private const double MaxInternalResistance = 1;
        private const double MinInternalResistance = 0.001;

        // Period in milliseconds
        private const int TimerPeriod = 500;

        public InternalResistanceChartViewModel ChartViewModel { get; }
        /// <summary>
        /// Polling gate: the derived timer handlers run a round only while this is true and clear
        /// it when they start. UpdateInternalResistanceState and the SCPI chained callback set it
        /// back to true.
        /// </summary>
        protected bool HasAllQueriesReceived;

        public BaseGenesysPlusInternalResistanceViewModel(InternalResistanceChartViewModel internalResistanceChartViewModel)
        {
            ChartViewModel = internalResistanceChartViewModel;
            TabName = Name;
        }

        #region Validation

        /// <summary>
        /// Validation callback registered through AddValidationDelegate. It returns a warning
        /// string for the named property, or null when the input is empty or acceptable, or when
        /// the property is not one of the three handled here. Example: "0.0005" for resistance is
        /// below 0.001 and returns the range warning ending in "0.001 ~ 1".
        /// </summary>
        private string Validation(string columnName)
        {
            switch (columnName)
            {
                case nameof(InputInternalResistance):
                    if (string.IsNullOrEmpty(InputInternalResistance))
                    {
                        // It has nothing to Validate
                        return null;
                    }

                    // Validate Input Internal Resistance
                    if (double.TryParse(InputInternalResistance, out double NewInternalResistance))
                    {
                        if (NewInternalResistance < MinInternalResistance || NewInternalResistance > MaxInternalResistance)
                        {
                            return UserWarnings.InputInternalResistanceRange + MinInternalResistance.ToString() + " ~ " + MaxInternalResistance.ToString();
                        }
                    }
                    else
                    {
                        // Non-numeric text is allowed only when it matches the max or min keyword
                        // case-insensitively and the programming language is SCPI. Anything else,
                        // such as "abc", gets the numbers-only warning.
                        if ((InputInternalResistance?.ToLower() == MaxParameterPrefix || InputInternalResistance?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                        {
                            return null;
                        }
                        else
                        {
                            return UserWarnings.NumbersOnlyMessage;
                        }
                    }
                    break;

                case nameof(InputVoltage):
                    if (string.IsNullOrEmpty(InputVoltage))
                    {
                        // It has nothing to Validate
                        return null;
                    }

                    // Validate Input Voltage
                    if (double.TryParse(InputVoltage, out double NewVoltage))
                    {
                        // For an out-of-range value, the warning is returned only when both limit
                        // strings are set; otherwise execution reaches break and null is returned.
                        // Example: with MaxVoltage "60", input "61" gives the warning ending in "0
                        // ~ 60".
                        if (!IsVoltageInAcceptedRange(NewVoltage))
                        {
                            if (!string.IsNullOrEmpty(MinVoltage) && !string.IsNullOrEmpty(MaxVoltage))
                            {
                                return UserWarnings.VoltageRange + MinVoltage + " ~ " + MaxVoltage;
                            }
                        }
                    }
                    else
                    {
                        if ((InputVoltage?.ToLower() == MaxParameterPrefix || InputVoltage?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                        {
                            return null;
                        }
                        else
                        {
                            return UserWarnings.NumbersOnlyMessage;
                        }
                    }
                    break;

                case nameof(InputCurrent):
                    if (string.IsNullOrEmpty(InputCurrent))
                    {
                        // It has nothing to Validate
                        return null;
                    }

                    // Validate Input Current
                    if (double.TryParse(InputCurrent, out double NewCurrent))
                    {
                        // Same pattern as voltage, but the range check is
                        // IsCurrentInAcceptedRange.
                        if (!IsCurrentInAcceptedRange(NewCurrent))
                        {
                            if (!string.IsNullOrEmpty(MinCurrent) && !string.IsNullOrEmpty(MaxCurrent))
                            {
                                return UserWarnings.CurrentRange + MinCurrent + " ~ " + MaxCurrent;
                            }
                        }
                    }
                    else
                    {
                        if ((InputCurrent?.ToLower() == MaxParameterPrefix || InputCurrent?.ToLower() == MinParameterPrefix) && Programming.GetLanguage() == ELanguage.SCPI)
                        {
                            return null;
                        }
                        else
                        {
                            return UserWarnings.NumbersOnlyMessage;
                        }
                    }
                    break;
            }

            return null;
        }

        #endregion Validation

        #region Properties

        private double maxCurrentAxis;

        /// <summary>
        /// Upper bound of the chart's current axis. It is set from the device maximum current, or
        /// to NaN when that value cannot be parsed.
        /// </summary>
        public double MaxCurrentAxis
        {
            get { return maxCurrentAxis; }
            set
            {
                maxCurrentAxis = value;
                OnPropertyChanged(nameof(MaxCurrentAxis));
            }
        }

        private string inputInternalResistance;

        /// <summary>
        /// Raw text the user typed, which SetInternalResistanceExecute sends unchanged. The Prog
        /// counterpart holds the value read back from the device.
        /// </summary>
        public string InputInternalResistance
        {
            get { return inputInternalResistance; }
            set
            {
                inputInternalResistance = value;
                OnPropertyChanged(nameof(InputInternalResistance));
            }
        }

        private string progInternalResistance;

        /// <summary>
        /// Last internal resistance the device reported; only numeric replies are stored.
        /// </summary>
        public string ProgInternalResistance
        {
            get { return progInternalResistance; }
            set
            {
                progInternalResistance = value;
                OnPropertyChanged(nameof(ProgInternalResistance));
            }
        }

        public string InputInternalResistanceWatermark { get { return "Set internal resistance"; } }

        private bool internalResistanceState;

        public bool InternalResistanceState
        {
            get { return internalResistanceState; }
            set
            {
                internalResistanceState = value;
                OnPropertyChanged(nameof(InternalResistanceState));
            }
        }

        private bool internalResistanceStateEnabled;

        /// <summary>
        /// Bound to the toggle's enabled state. It is cleared while a state change waits for its
        /// answer.
        /// </summary>
        public bool InternalResistanceStateEnabled
        {
            get { return internalResistanceStateEnabled; }
            set
            {
                internalResistanceStateEnabled = value;
                OnPropertyChanged(nameof(InternalResistanceStateEnabled));
            }
        }

        private string inputVoltage;

        public string InputVoltage
        {
            get { return inputVoltage; }
            set
            {
                inputVoltage = value;
                OnPropertyChanged(nameof(InputVoltage));
            }
        }

        private string progVoltage;

        public string ProgVoltage
        {
            get { return progVoltage; }
            set
            {
                progVoltage = value;
                OnPropertyChanged(nameof(ProgVoltage));
            }
        }

        public string InputVoltageWatermark { get { return "Set voltage"; } }

        private string inputCurrent;

        public string InputCurrent
        {
            get { return inputCurrent; }
            set
            {
                inputCurrent = value;
                OnPropertyChanged(nameof(InputCurrent));
            }
        }

        private string progCurrent;

        public string ProgCurrent
        {
            get { return progCurrent; }
            set
            {
                progCurrent = value;
                OnPropertyChanged(nameof(ProgCurrent));
            }
        }

        public string InputCurrentWatermark { get { return "Set current"; } }

        #endregion Properties

        #region Commands

        private ICommand setInternalResistanceCommand;

        /// <summary>
        /// Created on first access and reused afterwards; the other commands follow the same
        /// pattern.
        /// </summary>
        public ICommand SetInternalResistanceCommand
        {
            get
            {
                if (setInternalResistanceCommand == null)
                    setInternalResistanceCommand = new RelayCommand(SetInternalResistanceExecute);

                return setInternalResistanceCommand;
            }
        }

        /// <summary>
        /// Sends the typed resistance string, and the reply is routed to IsSetSYSTemRINAccepted.
        /// </summary>
        private void SetInternalResistanceExecute(object a)
        {
            ChartViewModel.HideTracker();
            Programming.SetSYSTemRIN(InputInternalResistance, GetInteractiveMsgOptin(IsSetSYSTemRINAccepted));
        }

        /// <summary>
        /// When the set is accepted, the resistance is queried back so that ProgInternalResistance
        /// and the chart show the device's value. Null, rejected or non-set answers change nothing.
        /// </summary>
        private void IsSetSYSTemRINAccepted(IReceivedMessage Answer)
        {
            if (Answer == null)
            {
                return;
            }

            if (Answer is ReceivedSetMessage ReceivedSetMessageAnswer)
            {
                if (ReceivedSetMessageAnswer.IsCommandAccepted())
                {
                    Programming.QuerySYSTemRIN(GetInteractiveMsgOptin(UpdateProgInternalResistanceValue));
                }
                else
                { }
            }
        }

        private ICommand internalResistanceStateCommand;

        public ICommand InternalResistanceStateCommand
        {
            get
            {
                if (internalResistanceStateCommand == null)
                    internalResistanceStateCommand = new RelayCommand(InternalResistanceStateExecute);

                return internalResistanceStateCommand;
            }
        }

        private void InternalResistanceStateExecute(object a)
        {
            // Captures the current toggle value before the async send, because the send chooses On
            // or Off from this field rather than from the property.
            TempInternalResistanceState = InternalResistanceState;
            SendInternalResistanceState();
        }

        /// <summary>
        /// The toggle is disabled until the device answers, which blocks a second click while a
        /// request is in flight. If the error queue does not clear, no command is sent and the
        /// toggle is enabled again.
        /// </summary>
        private async void SendInternalResistanceState()
        {
            InternalResistanceStateEnabled = false;
            ChartViewModel.HideTracker();

            // Check if the system error queue is empty
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                MessageOptions options = GetInteractiveMsgOptin(IsSetSYSTemRINSTATeAccepted);
                // A false snapshot sends On, and anything else, including null, sends Off. The
                // command therefore requests the state opposite the one captured at click time.
                if (TempInternalResistanceState == false)
                {
                    Programming.SetSYSTemRINSTATe(On, options);
                }
                else
                {
                    Programming.SetSYSTemRINSTATe(Off, options);
                }
            }
            else
            {
                InternalResistanceStateEnabled = true;
            }
        }

        /// <summary>
        /// Handles the reply to the state set command. Whatever the answer, including null, the
        /// toggle is re-enabled at the end.
        /// </summary>
        private void IsSetSYSTemRINSTATeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ReceivedSetMessageAnswer)
                {
                    if (ReceivedSetMessageAnswer.IsCommandAccepted())
                    {
                        // Accepted: the state is read back so the toggle and chart follow the
                        // device, and then the snapshot is cleared.
                        Programming.QuerySYSTemRINSTATe(GetInteractiveMsgOptin(UpdateInternalResistanceState));
                        TempInternalResistanceState = null;
                    }
                    else
                    {
                        // Rejected: SendInternalResistanceState and the InternalResistance
                        // function are handed to WhichAdvancedFunctionIsOn.
                        WhichAdvancedFunctionIsOn(SendInternalResistanceState, EAdvancedFunction.InternalResistance);
                    }
                }
            }

            InternalResistanceStateEnabled = true;
        }

        private ICommand setVoltageCommand;

        public ICommand SetVoltageCommand
        {
            get
            {
                if (setVoltageCommand == null)
                    setVoltageCommand = new RelayCommand(SetVoltageExecute);

                return setVoltageCommand;
            }
        }

        private void SetVoltageExecute(object a)
        {
            ChartViewModel.HideTracker();

            // The typed voltage is sent without parsing, and IsSetVOLTageAccepted reads it back
            // when the device accepts it.
            Programming.SetVOLTage(InputVoltage, GetInteractiveMsgOptin(IsSetVOLTageAccepted));
        }

        private void IsSetVOLTageAccepted(IReceivedMessage Answer)
        {
            if (Answer == null)
            {
                return;
            }

            if (Answer is ReceivedSetMessage ReceivedSetMessageAnswer)
            {
                if (ReceivedSetMessageAnswer.IsCommandAccepted())
                {
                    Programming.QueryVOLTage(GetInteractiveMsgOptin(UpdateProgVoltage));
                }
            }
        }

        /// <summary>
        /// Returns true only when both limit strings parse and MinVoltage &lt;= Voltage &lt;=
        /// MaxVoltage; a limit that does not parse gives false. Example: with limits "0" and "60",
        /// 60 passes and 60.1 fails.
        /// </summary>
        private bool IsVoltageInAcceptedRange(double Voltage)
        {
            if (double.TryParse(MaxVoltage, out double vMax))
            {
                if (vMax >= Voltage)
                {
                    if (double.TryParse(MinVoltage, out double vMin))
                    {
                        if (vMin <= Voltage)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private string MaxVoltage;
        private string MinVoltage;

        private ICommand setCurrentCommand;

        public ICommand SetCurrentCommand
        {
            get
            {
                if (setCurrentCommand == null)
                    setCurrentCommand = new RelayCommand(SetCurrentExecute);

                return setCurrentCommand;
            }
        }

        private void SetCurrentExecute(object a)
        {
            ChartViewModel.HideTracker();
            // Same flow as voltage: the raw text is sent, then queried back if the device accepts
            // it.
            Programming.SetCURRent(InputCurrent, GetInteractiveMsgOptin(IsSetCURRentAccepted));
        }

        private void IsSetCURRentAccepted(IReceivedMessage Answer)
        {
            if (Answer == null)
            {
                return;
            }

            if (Answer is ReceivedSetMessage ReceivedSetMessageAnswer)
            {
                if (ReceivedSetMessageAnswer.IsCommandAccepted())
                {
                    Programming.QueryCURRent(GetInteractiveMsgOptin(UpdateProgCurrent));
                }
                else
                { }
            }
        }

        /// <summary>
        /// Checks 0 &lt;= Value &lt;= MaxCurrent, and returns false if MaxCurrent does not parse.
        /// Example: with MaxCurrent "10", both 0 and 10 pass, while -0.1 fails.
        /// </summary>
        private bool IsCurrentInAcceptedRange(double Value)
        {
            if (double.TryParse(MaxCurrent, out double vMax))
            {
                if (vMax >= Value)
                {
                    if (0 <= Value)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private string MaxCurrent;
        private string MinCurrent;

        /// <summary>
        /// Latest measured current, stored by UpdateMeasuredCurrent.
        /// </summary>
        private double MeasuredCurrent;

        #endregion Commands

        #region Initial Functions

        /// <summary>
        /// When connected, loads the device limits. In every case it clears all six text
        /// properties, sets the polling gate and toggle enablement to the connection state, and
        /// resets the chart. When not connected, the limit strings keep their previous values.
        /// </summary>
        private void InitialClass(bool ConnectionState)
        {
            if (ConnectionState)
            {
                MaxVoltage = Product.GetMaxVoltage();
                MaxCurrent = Product.GetMaxCurrent();

                if (double.TryParse(MaxCurrent, out double SetMaxCurrent))
                {
                    MaxCurrentAxis = SetMaxCurrent;
                }
                else
                {
                    MaxCurrentAxis = double.NaN;
                }

                // The minimum limits are the string "0", which validation warnings show as the low
                // end of the range.
                MinVoltage = 0.ToString();
                MinCurrent = 0.ToString();
            }

            InitialInputs();

            // Opening the gate here lets the first timer tick start polling.
            HasAllQueriesReceived = ConnectionState;

            InternalResistanceStateEnabled = ConnectionState;

            ChartViewModel.Initialize();
        }

        private void InitialInputs()
        {
            ProgInternalResistance = string.Empty;
            ProgCurrent = string.Empty;
            ProgVoltage = string.Empty;

            InputInternalResistance = string.Empty;
            InputVoltage = string.Empty;
            InputCurrent = string.Empty;
        }

        #endregion Initial Functions

        #region Update Functions

        /// <summary>
        /// Stores a numeric resistance reply as received, keeping the device's formatting, and
        /// passes the parsed value to the chart. Non-numeric or non-query replies are ignored.
        /// </summary>
        protected void UpdateProgInternalResistanceValue(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage answerQuerySYSTemRIN)
            {
                string Value = answerQuerySYSTemRIN.GetAnswer();
                if (double.TryParse(Value, out double NewVoltage))
                {
                    if (double.TryParse(ProgInternalResistance, out double OldVoltage))
                    {
                        if (NewVoltage != OldVoltage)
                        {
                            ProgInternalResistance = Value;
                        }
                        else
                        {
                            ProgInternalResistance = Value;
                        }
                    }
                    else
                    {
                        ProgInternalResistance = Value;
                    }

                    if (double.TryParse(ProgInternalResistance, out double PI))
                    {
                        ChartViewModel.UpdateInternalResistance(PI);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the lowercased reply with Off or "0" and with On or "1". Any other reply leaves
        /// the state unchanged but still pushes it to the chart. The polling gate reopens in every
        /// case, even when the answer is null.
        /// </summary>
        protected void UpdateInternalResistanceState(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage answerPV)
                {
                    string answer = answerPV.GetAnswer();
                    if (answer != null)
                    {
                        answer = answer.ToLower();
                        if (answer == Off || answer == "0")
                        {
                            InternalResistanceState = false;
                        }
                        else if (answer == On || answer == "1")
                        {
                            InternalResistanceState = true;
                        }

                        ChartViewModel.UpdateInternalResistanceState(InternalResistanceState);
                    }
                }
            }

            HasAllQueriesReceived = true;
        }

        /// <summary>
        /// Empty or non-numeric replies are ignored. Otherwise the reply text is kept as received
        /// and its parsed value is sent to the chart.
        /// </summary>
        protected void UpdateProgCurrent(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage answerQueryCurrent)
            {
                string Value = answerQueryCurrent.GetAnswer();
                if (!string.IsNullOrEmpty(Value))
                {
                    if (double.TryParse(Value, out double NewCurrent))
                    {
                        if (ProgCurrent != Value)
                        {
                            ProgCurrent = Value;
                        }
                        else
                        {
                            ProgCurrent = Value;
                        }

                        if (double.TryParse(ProgCurrent, out double c))
                        {
                            ChartViewModel.UpdateProgrammedCurrent(c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measured current has no text property here; it is stored in a field and sent to the
        /// chart.
        /// </summary>
        protected void UpdateMeasuredCurrent(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage answerQueryMEASureCurrent)
            {
                string Value = answerQueryMEASureCurrent.GetAnswer();
                if (!string.IsNullOrEmpty(Value))
                {
                    if (double.TryParse(Value, out double mC))
                    {
                        MeasuredCurrent = mC;

                        ChartViewModel.UpdateMeasuredCurrent(mC);
                    }
                }
            }
        }

        protected void UpdateProgVoltage(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage answerQueryVoltage)
            {
                string Value = answerQueryVoltage.GetAnswer();
                if (!string.IsNullOrEmpty(Value))
                {
                    if (double.TryParse(Value, out double NewVoltage))
                    {
                        if (ProgVoltage != Value)
                        {
                            ProgVoltage = Value;
                        }
                        else
                        {
                            ProgVoltage = Value;
                        }

                        if (double.TryParse(ProgVoltage, out double v))
                        {
                            ChartViewModel.UpdateProgrammedVoltage(v);
                        }
                    }
                }
            }
        }

        #endregion Update Functions

        #region Public Functions

        /// <summary>
        /// After the base handles the tab state change, the chart is reset.
        /// </summary>
        public override async Task OnActivatedChanged(object sender, TabStateEvent e)
        {
            await base.OnActivatedChanged(sender, e);
            ChartViewModel.Initialize();
        }

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// The order matters. Base setup runs first, then the timer period is set, then
        /// InitialClass(true) reads the limits and opens the polling gate, and only then is
        /// Validation registered, so later input is checked against those limits.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            TimerInterval = TimerPeriod;
            InitialClass(true);
            AddValidationDelegate(Validation);
        }

        #endregion Private Functions
    }
}
