/*
 * Adds power setpoint, foldback delay and analog programming controls (external voltage and
 * current mode, 5 or 10 range) to a unit panel view model. The constructor registers Validation,
 * which checks the typed power and delay text. Each set command passes the typed text to
 * Programming. When the device accepts it, a follow-up query runs, and that answer's handler
 * writes the device value into a bound property. InitialClass resets everything to a disconnected
 * state with empty limits and disabled analog controls. InitialzeOnceWhenConnected then enables
 * those controls and loads MaxPower from Product, so the power range check only has a limit after
 * connection.
 */
using System;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.GenesysPlus
{
    internal abstract class BaseGenesysPlusUnitViewModel : ExtendedBaseUnitViewModel
    {
        #region Constants
        /// <summary>
        /// Inclusive bounds for the foldback delay, used only by Validation. For example, 0.1 and
        /// 25.5 pass, while 0.05 or 30 return the range warning built from these two values.
        /// </summary>
        private const double MinFoldbackDelay = 0.1;
        private const double MaxFoldbackDelay = 25.5;

        /// <summary>
        /// Accepted answers for the voltage and current external mode queries, in numeric and text
        /// form. Both forms of a pair select the same mode. Answers are lowercased before
        /// comparison, so "DIG" matches the text form.
        /// </summary>
        protected const string DIGVoltageExternalModeByInt = "0";
        protected const string VOLVoltageExternalModeByInt = "1";
        protected const string RESVoltageExternalModeByInt = "2";
        protected const string DIGVoltageExternalModeByTxt = "dig";
        protected const string VOLVoltageExternalModeByTxt = "vol";
        protected const string RESVoltageExternalModeByTxt = "res";
        protected const string DIGCurrentExternalModeByInt = "0";
        protected const string VOLCurrentExternalModeByInt = "1";
        protected const string RESCurrentExternalModeByInt = "2";
        protected const string DIGCurrentExternalModeByTxt = "dig";
        protected const string VOLCurrentExternalModeByTxt = "vol";
        protected const string RESCurrentExternalModeByTxt = "res";
        #endregion

        #region Constructors
        /// <summary>
        /// Registers Validation with the base class so that its messages are reported for bound
        /// columns. The delegate reads the current property values each time it runs.
        /// </summary>
        public BaseGenesysPlusUnitViewModel(IDevicePropModel DevicePropertiesExtended)
            : base(DevicePropertiesExtended) => AddValidationDelegate(Validation);

        #region Validation
        /// <summary>
        /// Returns a warning text for the named column, or null when the value is acceptable. Only
        /// InputPower and InputFoldbackDelay are checked; any other column name returns null. Empty
        /// input counts as valid for both columns.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == "InputPower")
            {
                if (string.IsNullOrEmpty(InputPower))
                    return null;

                // With MaxPower "1500", input "1600" or "-5" fails IsPowerInAcceptedRange and
                // returns the warning ending "0 ~ 1500". If MinPower or MaxPower is empty, as it
                // is before connection, an out-of-range number returns null instead.
                if (double.TryParse(InputPower, out double Value))
                {
                    if (!IsPowerInAcceptedRange(Value))
                    {
                        if (!string.IsNullOrEmpty(MinPower) && !string.IsNullOrEmpty(MaxPower))
                            return UserWarnings.PowerRange + MinPower + " ~ " + MaxPower;
                    }
                }
                else
                {
                    // The min and max keywords pass only for SCPI and for a product whose
                    // series is not None. The cast to ISeries throws if Product does not implement
                    // it.
                    if (((InputPower.ToLower() == MaxParameterPrefix) || (InputPower.ToLower() == MinParameterPrefix))
                        && (Language == ELanguage.SCPI) && (((ISeries)Product).GetSeries() != ESeries.NONE))
                    {
                        return null;
                    }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == "InputFoldbackDelay")
            {
                if (string.IsNullOrEmpty(InputFoldbackDelay))
                    return null;

                // Unlike power, the min and max keywords here need only SCPI, with no series
                // check. They are tested before parsing, so "MIN" never reaches
                // NumbersOnlyMessage.
                if ((InputFoldbackDelay?.ToLower() == MaxParameterPrefix || InputFoldbackDelay?.ToLower() == MinParameterPrefix)
                        && (Language == ELanguage.SCPI))
                {
                    return null;
                }

                if (double.TryParse(InputFoldbackDelay, out double Value))
                {
                    if ((Value < MinFoldbackDelay) || (Value > MaxFoldbackDelay))
                    {
                        return UserWarnings.FoldbackDelayRangeOf + MinFoldbackDelay.ToString() + " ~ " + MaxFoldbackDelay.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// Stays hidden until InitialProtection makes it visible.
        /// </summary>
        private Visibility foldbackDelayVisibility = Visibility.Hidden;
        public Visibility FoldbackDelayVisibility
        {
            get => foldbackDelayVisibility;
            set
            {
                foldbackDelayVisibility = value;
                OnPropertyChanged(nameof(FoldbackDelayVisibility));
            }
        }
        /// <summary>
        /// Raw text typed by the user. Validation checks it, and SetFoldbackDelayExecute sends it
        /// unchanged.
        /// </summary>
        private string inputFoldbackDelay;
        public string InputFoldbackDelay
        {
            get => inputFoldbackDelay;
            set
            {
                inputFoldbackDelay = value;
                OnPropertyChanged(nameof(InputFoldbackDelay));
            }
        }
        /// <summary>
        /// Delay last reported by the device. Only UpdateProgFoldbackDelay writes it, and
        /// InitialProtection clears it.
        /// </summary>
        private string progFoldbackDelay;
        public string ProgFoldbackDelay
        {
            get => progFoldbackDelay;
            set
            {
                progFoldbackDelay = value;
                OnPropertyChanged(nameof(ProgFoldbackDelay));
            }
        }
        public string InputFoldbackDelayWatermark => "Set delay";
        /// <summary>
        /// This backing field is public, so assigning it directly skips the property change
        /// notification that the InputPower setter raises.
        /// </summary>
        public string inputPower;
        public string InputPower { get => inputPower; set { inputPower = value; OnPropertyChanged(nameof(InputPower)); } }
        /// <summary>
        /// Limits shown in the power range warning. InitialOnConnectionControl fills them, and
        /// InitialControl empties them. Only MaxPower takes part in IsPowerInAcceptedRange.
        /// </summary>
        private string MaxPower;
        private string MinPower;
        private string measuredPower;
        public string MeasuredPower { get => measuredPower; set { measuredPower = value; OnPropertyChanged(nameof(MeasuredPower)); } }
        private string programmedPower;
        public string ProgrammedPower { get => programmedPower; set { programmedPower = value; OnPropertyChanged(nameof(ProgrammedPower)); } }
        public string InputPowerWatermark => "Set power";
        private Visibility powerVisibility = Visibility.Hidden;
        public Visibility PowerVisibility { get => powerVisibility; set { powerVisibility = value; OnPropertyChanged(nameof(PowerVisibility)); } }
        private Visibility cPVisibility = Visibility.Hidden;
        public Visibility CPVisibility { get => cPVisibility; set { cPVisibility = value; OnPropertyChanged(nameof(CPVisibility)); } }
        private Visibility programingSourceModeVisibility = Visibility.Hidden;
        public Visibility ProgramingSourceModeVisibility { get => programingSourceModeVisibility; set { programingSourceModeVisibility = value; OnPropertyChanged(nameof(ProgramingSourceModeVisibility)); } }
        private Visibility digitalSignalsVisibility = Visibility.Visible;
        public Visibility DigitalSignalsVisibility { get => digitalSignalsVisibility; set { digitalSignalsVisibility = value; OnPropertyChanged(nameof(DigitalSignalsVisibility)); } }
        /// <summary>
        /// Flags written by UpdateVoltageExternalMode. A recognised answer sets one flag true and
        /// leaves the other two as they were.
        /// </summary>
        private bool voltageDIGExternalMode;
        public bool VoltageDIGExternalMode { get => voltageDIGExternalMode; set { voltageDIGExternalMode = value; OnPropertyChanged(nameof(VoltageDIGExternalMode)); } }
        private bool voltageVOLExternalMode;
        public bool VoltageVOLExternalMode { get => voltageVOLExternalMode; set { voltageVOLExternalMode = value; OnPropertyChanged(nameof(VoltageVOLExternalMode)); } }
        private bool voltageRESExternalMode;
        public bool VoltageRESExternalMode { get => voltageRESExternalMode; set { voltageRESExternalMode = value; OnPropertyChanged(nameof(VoltageRESExternalMode)); } }
        /// <summary>
        /// Set false by InitialAnalogProgramming and true by InitialOnConnectionAnalogProgramming.
        /// </summary>
        private bool voltageExternalModeEnable;
        public bool VoltageExternalModeEnable { get => voltageExternalModeEnable; set { voltageExternalModeEnable = value; OnPropertyChanged(nameof(VoltageExternalModeEnable)); } }
        private bool currentDIGExternalMode;
        public bool CurrentDIGExternalMode { get => currentDIGExternalMode; set { currentDIGExternalMode = value; OnPropertyChanged(nameof(CurrentDIGExternalMode)); } }
        private bool currentVOLExternalMode;
        public bool CurrentVOLExternalMode { get => currentVOLExternalMode; set { currentVOLExternalMode = value; OnPropertyChanged(nameof(CurrentVOLExternalMode)); } }
        private bool currentRESExternalMode;
        public bool CurrentRESExternalMode { get => currentRESExternalMode; set { currentRESExternalMode = value; OnPropertyChanged(nameof(CurrentRESExternalMode)); } }
        private bool currentExternalModeEnable;
        public bool CurrentExternalModeEnable { get => currentExternalModeEnable; set { currentExternalModeEnable = value; OnPropertyChanged(nameof(CurrentExternalModeEnable)); } }
        /// <summary>
        /// Flags written by UpdateProgramingRange from the device's range answer.
        /// </summary>
        private bool programingRange5;
        public bool ProgramingRange5 { get => programingRange5; set { programingRange5 = value; OnPropertyChanged(nameof(ProgramingRange5)); } }
        private bool programingRange10;
        public bool ProgramingRange10 { get => programingRange10; set { programingRange10 = value; OnPropertyChanged(nameof(ProgramingRange10)); } }
        private bool programingRangeEnable;
        public bool ProgramingRangeEnable { get => programingRangeEnable; set { programingRangeEnable = value; OnPropertyChanged(nameof(ProgramingRangeEnable)); } }
        #endregion 

        #region Commands 

        #region External Mode
        /// <summary>
        /// Derived classes supply the commands that choose each external mode.
        /// </summary>
        public abstract ICommand VoltageDIGExternalModeChangedCommand { get; }
        public abstract ICommand VoltageVOLExternalModeChangedCommand { get; }
        public abstract ICommand VoltageRESExternalModeChangedCommand { get; }
        public abstract ICommand CurrentDIGExternalModeChangedCommand { get; }
        public abstract ICommand CurrentVOLExternalModeChangedCommand { get; }
        public abstract ICommand CurrentRESExternalModeChangedCommand { get; }
        #endregion

        #region Analog
        /// <summary>
        /// Sent by the two range commands and compared as exact strings against the range query
        /// answer.
        /// </summary>
        private const string Range5Parameter = "5";
        private const string Range10Parameter = "10";

        #region SetPowerCommand
        /// <summary>
        /// Created on first access; later reads return the same instance.
        /// </summary>
        private ICommand setPowerCommand = null;
        public ICommand SetPowerCommand
        {
            get
            {
                if (setPowerCommand == null)
                {
                    setPowerCommand = new RelayCommand(SetPowerExecute);
                }
                return setPowerCommand;
            }
        }
        /// <summary>
        /// Sends InputPower unchanged, so a "max" or "min" keyword accepted by Validation reaches
        /// the device as typed. The reply goes to IsSetPOWerAccepted.
        /// </summary>
        private void SetPowerExecute(Object a)
        {
            SendMessage(Programming.GetSetPOWerMessage(InputPower, GetNonInteractiveMsgOptin(IsSetPOWerAccepted)));
        }
        /// <summary>
        /// Only an accepted set reply starts the power query. A null, non-set or rejected reply
        /// leaves ProgrammedPower unchanged.
        /// </summary>
        private void IsSetPOWerAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage SetValue)
                {
                    if (SetValue.IsCommandAccepted())
                    {
                        SendMessage(Programming.GetQueryPOWerMessage(GetNonInteractiveMsgOptin(UpdateProgPower)));
                    }
                }
            }
        }
        /// <summary>
        /// True when MaxPower parses and 0 &lt;= Value &lt;= Max. For example, with Max "1500", 0
        /// and 1500 pass, while 1500.1 and -0.1 fail. An empty or unparsable MaxPower makes every
        /// value fail.
        /// </summary>
        private bool IsPowerInAcceptedRange(double Value)
        {
            if (double.TryParse(MaxPower, out double Max))
                if (Max >= Value)
                    if (Value >= 0)
                        return true;
            return false;
        }
        #endregion

        #region SetFoldbackDelayCommand
        private ICommand setFoldbackDelayCommand = null;
        /// <summary>
        /// Virtual so a derived class can supply its own command in place of this one.
        /// </summary>
        public virtual ICommand SetFoldbackDelayCommand
        {
            get
            {
                if (setFoldbackDelayCommand == null)
                {
                    setFoldbackDelayCommand = new RelayCommand(SetFoldbackDelayExecute);
                }
                return setFoldbackDelayCommand;
            }
        }
        /// <summary>
        /// Passes the raw InputFoldbackDelay text to Programming, with
        /// IsSetOUTPutPROTectionFOLDbackDELayAccepted as the reply callback.
        /// </summary>
        private void SetFoldbackDelayExecute(Object a)
        {
            Programming.SetOUTPutPROTectionFOLDbackDELay(InputFoldbackDelay, 
                GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
        }
        /// <summary>
        /// On an accepted set reply, queries the delay so that ProgFoldbackDelay shows the device
        /// value through UpdateProgFoldbackDelay. Any other reply is ignored.
        /// </summary>
        protected void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage SetValue)
                {
                    if (SetValue.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(
                            GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
                    }
                }
            }
        }
        #endregion


        #region ProgramingRange5Command
        private ICommand programingRange5Command = null;
        public ICommand ProgramingRange5Command
        {
            get
            {
                if (programingRange5Command == null)
                {
                    programingRange5Command = new RelayCommand(ProgramingRange5Execute);
                }
                return programingRange5Command;
            }
        }
        /// <summary>
        /// Requests range "5"; the flags change only when the follow-up query answers.
        /// </summary>
        private void ProgramingRange5Execute(Object a)
        {
            Programming.SetSYSTemRANGe(Range5Parameter, GetNonInteractiveMsgOptin(IsSetSYSTemRANGeAccepted));
        }
        #endregion

        #region ProgramingRange10Command
        private ICommand programingRange10Command = null;
        public ICommand ProgramingRange10Command
        {
            get
            {
                if (programingRange10Command == null)
                {
                    programingRange10Command = new RelayCommand(ProgramingRange10Execute);
                }
                return programingRange10Command;
            }
        }
        private void ProgramingRange10Execute(Object a)
        {
            Programming.SetSYSTemRANGe(Range10Parameter, GetNonInteractiveMsgOptin(IsSetSYSTemRANGeAccepted));
        }
        /// <summary>
        /// Shared by both range commands. After acceptance, the range is queried, so
        /// ProgramingRange5 and ProgramingRange10 follow the device answer rather than the button
        /// pressed.
        /// </summary>
        private void IsSetSYSTemRANGeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage SetValue)
                {
                    if (SetValue.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemRANGe(GetNonInteractiveMsgOptin(UpdateProgramingRange));
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region User functions

        #region Update Get Response
        /// <summary>
        /// Updates MeasuredPower only for an accepted, non-empty, numeric answer; otherwise the
        /// previous value stays. The answer text is stored as received, not reformatted.
        /// </summary>
        protected void UpdateMeasuredPower(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Query)
            {
                if (Query.IsCommandAccepted())
                {
                    string Data = Query.GetAnswer();
                    if (!string.IsNullOrEmpty(Data) && double.TryParse(Data, out _))
                    {
                        MeasuredPower = Data;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike UpdateMeasuredPower, this does not check IsCommandAccepted. A non-empty numeric
        /// answer is enough to update ProgrammedPower.
        /// </summary>
        protected void UpdateProgPower(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Query)
            {
                string Data = Query.GetAnswer();

                if (!string.IsNullOrEmpty(Data) && double.TryParse(Data, out _))
                {
                    ProgrammedPower = Data;
                }
            }
        }
        /// <summary>
        /// Compares values numerically, so an answer "1.0" does not rewrite a current "1". When
        /// ProgFoldbackDelay is empty or not numeric, any numeric answer is taken. A non-numeric
        /// answer changes nothing.
        /// </summary>
        protected virtual void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Query)
            {
                string Data = Query.GetAnswer();
                if (double.TryParse(Data, out double Value))
                {
                    if (double.TryParse(ProgFoldbackDelay, out double Value2))
                    {
                        if (Value2 != Value)
                        {
                            ProgFoldbackDelay = Data;
                        }
                    }
                    else
                    {
                        ProgFoldbackDelay = Data;
                    }
                }
            }
        }
        /// <summary>
        /// The answer is lowercased first. For example, "VOL" or "1" sets VoltageVOLExternalMode.
        /// An unrecognised answer clears all three flags, and a null answer changes none.
        /// </summary>
        protected void UpdateVoltageExternalMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Query)
            {
                string Data = Query.GetAnswer();
                if (Data != null)
                {
                    Data = Data.ToLower();
                    if (Data == DIGVoltageExternalModeByTxt || Data == DIGVoltageExternalModeByInt)
                    {
                        VoltageDIGExternalMode = true;
                    }
                    else if (Data == VOLVoltageExternalModeByTxt || Data == VOLVoltageExternalModeByInt)
                    {
                        VoltageVOLExternalMode = true;
                    }
                    else if (Data == RESVoltageExternalModeByTxt || Data == RESVoltageExternalModeByInt)
                    {
                        VoltageRESExternalMode = true;
                    }
                    else
                    {
                        VoltageRESExternalMode = false;
                        VoltageVOLExternalMode = false;
                        VoltageDIGExternalMode = false;
                    }
                }
            }
        }
        /// <summary>
        /// Same mapping as UpdateVoltageExternalMode, applied to the current external mode flags.
        /// </summary>
        protected void UpdateCurrentExternalMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Query)
            {
                string Data = Query.GetAnswer();
                if (Data != null)
                {
                    Data = Data.ToLower();
                    if (Data == DIGCurrentExternalModeByTxt || Data == DIGCurrentExternalModeByInt)
                    {
                        CurrentDIGExternalMode = true;
                    }
                    else if (Data == VOLCurrentExternalModeByTxt || Data == VOLCurrentExternalModeByInt)
                    {
                        CurrentVOLExternalMode = true;
                    }
                    else if (Data == RESCurrentExternalModeByTxt || Data == RESCurrentExternalModeByInt)
                    {
                        CurrentRESExternalMode = true;
                    }
                    else
                    {
                        CurrentRESExternalMode = false;
                        CurrentVOLExternalMode = false;
                        CurrentDIGExternalMode = false;
                    }
                }
            }
        }
        /// <summary>
        /// "5" sets ProgramingRange5 and "10" sets ProgramingRange10, each leaving the other flag
        /// as it was. Comparison is by exact string, so "5.0" clears both flags.
        /// </summary>
        protected void UpdateProgramingRange(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage Query)
            {
                string Data = Query.GetAnswer();
                if (Data != null)
                {
                    Data = Data.ToLower();
                    if (Data == Range5Parameter)
                    {
                        ProgramingRange5 = true;
                    }
                    else if (Data == Range10Parameter)
                    {
                        ProgramingRange10 = true;
                    }
                    else
                    {
                        ProgramingRange5 = false;
                        ProgramingRange10 = false;
                    }
                }
            }
        }
        #endregion
        #region Enablers
        /// <summary>
        /// Run once after connection to enable the analog controls that InitialAnalogProgramming
        /// disabled.
        /// </summary>
        private void InitialOnConnectionAnalogProgramming()
        {
            VoltageExternalModeEnable = true;
            CurrentExternalModeEnable = true;
            ProgramingRangeEnable = true;
        }
        /// <summary>
        /// Disconnected state: analog controls are disabled but their panels are visible.
        /// AnalogSignalRemoteVisibility is inherited from the base class.
        /// </summary>
        private void InitialAnalogProgramming()
        {
            VoltageExternalModeEnable = false;
            CurrentExternalModeEnable = false;
            ProgramingRangeEnable = false;

            ProgramingSourceModeVisibility = Visibility.Visible;
            DigitalSignalsVisibility = Visibility.Visible;
            AnalogSignalRemoteVisibility = Visibility.Visible;
        }
        /// <summary>
        /// MinPower "0" matches the fixed lower bound in IsPowerInAcceptedRange. MaxPower comes
        /// from the product and becomes the range check's upper limit.
        /// </summary>
        private void InitialOnConnectionControl()
        {
            MaxPower = Product.GetMaxPower();
            MinPower = 0.ToString();
        }
        /// <summary>
        /// Clears entered and reported power and both limits. With empty limits, Validation reports
        /// no power range warning.
        /// </summary>
        private void InitialControl()
        {
            InputPower = string.Empty;
            MeasuredPower = string.Empty;
            ProgrammedPower = string.Empty;

            MaxPower = string.Empty;
            MinPower = string.Empty;
            CPVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Clears typed and reported delay, and shows the foldback delay controls.
        /// </summary>
        private void InitialProtection()
        {
            InputFoldbackDelay = string.Empty;
            ProgFoldbackDelay = string.Empty;

            FoldbackDelayVisibility = Visibility.Visible;
        }

        #region Register
        /// <summary>
        /// Index values paired by prefix with the texts in the next group, for example
        /// FLDIndexRegister with FLDMessageRegister. They are fields rather than constants, so
        /// derived classes can change them.
        /// </summary>
        protected int ACIndexRegister = 1;
        protected int OTPIndexRegister = 2;
        protected int FLDIndexRegister = 3;
        protected int OVPIndexRegister = 4;
        protected int SOIndexRegister = 5;
        protected int OFFIndexRegister = 6;
        protected int ILCIndexRegister = 7;
        protected int ENAIndexRegister = 8;
        protected int UVPIndexRegister = 9;
        protected int POFFIndexRegister = 14;

        protected string ACMessageRegister = "AC Fail";
        protected string OTPMessageRegister = "Over Temperature Protection";
        protected string FLDMessageRegister = "Fold-Back Protection";
        protected string OVPMessageRegister = "Over Voltage Protection";
        protected string SOMessageRegister = "Shut-Off (Daisy)";
        protected string OFFMessageRegister = "Output-Off";
        protected string ILCMessageRegister = "Interlock";
        protected string ENAMessageRegister = "Enable";
        protected string UVPMessageRegister = "Under Voltage Protection";
        protected string POFFMessageRegister = "Power Switch OFF";
        #endregion
        #endregion

        #endregion

        #region Initializer

        /// <summary>
        /// Calls base first, then resets control, protection and analog programming state to the
        /// disconnected defaults.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();
            InitialControl();
            InitialProtection();

            InitialAnalogProgramming();
        }
        /// <summary>
        /// Calls base first, then enables analog controls and loads the power limits. This is the
        /// only place MaxPower gets a value.
        /// </summary>
        protected override void InitialzeOnceWhenConnected()
        {
            base.InitialzeOnceWhenConnected();
            InitialOnConnectionAnalogProgramming();
            InitialOnConnectionControl();
        }
        #endregion
    }
}
