/*
 * Shared state for the GenesysPlus analog programming screens. It holds bindable flags for the
 * voltage and current external modes (DIG, VOL, RES), for programming range 5 or 10, for whether
 * each group is enabled, and for panel visibility. Derived classes supply the mode-change commands
 * and the polling; the device answers they receive go to the Update methods here, which turn
 * answer text into flags. The range commands send a set command and, once it is accepted, re-query
 * the range so the flags follow the device. InitialClass ties the enable flags to the connection
 * state.
 */
namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.GenesysPlus
{
    #region Using \ UsingStatic Directive
    using System.Windows;
    using System.Windows.Input;
    using FenleVik.WindowsHelpers;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.GUI.ViewModels.Base;
    using VirtualControlPanel.Products.Interfaces;
    #endregion

    internal abstract class BaseGenesysPlusAnalogProgramingViewModel : BaseAnalogProgramingViewModel
    {
        #region Constants
        /// <summary>
        /// Each mode is accepted either as a numeric code or as lowercase text. Voltage and current
        /// use identical values. Answers are matched against both forms.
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
        /// <summary>
        /// These strings are sent as range set parameters and are also compared verbatim with range
        /// query answers.
        /// </summary>
        private const string Range5Parameter = "5";
        private const string Range10Parameter = "10";
        #endregion

        #region Constructors
        public BaseGenesysPlusAnalogProgramingViewModel() { }
        #endregion

        #region Control Visibility
        private Visibility programingSourceModeVisibility;

        public Visibility ProgramingSourceModeVisibility
        {
            get { return programingSourceModeVisibility; }
            set { programingSourceModeVisibility = value; OnPropertyChanged("ProgramingSourceModeVisibility"); }
        }
        #endregion

        #region Digital Status
        private Visibility digitalSignalsVisibility;

        public Visibility DigitalSignalsVisibility
        {
            get { return digitalSignalsVisibility; }
            set { digitalSignalsVisibility = value; OnPropertyChanged("DigitalSignalsVisibility"); }
        }
        #endregion

        #region External Mode
        /// <summary>
        /// In UpdateVoltageExternalMode, a recognized answer sets only its own flag to true and
        /// leaves the other two as they were. An unrecognized answer clears all three.
        /// </summary>
        private bool voltageDIGExternalMode;

        public bool VoltageDIGExternalMode
        {
            get { return voltageDIGExternalMode; }
            set { voltageDIGExternalMode = value; OnPropertyChanged("VoltageDIGExternalMode"); }
        }

        private bool voltageVOLExternalMode;

        public bool VoltageVOLExternalMode
        {
            get { return voltageVOLExternalMode; }
            set { voltageVOLExternalMode = value; OnPropertyChanged("VoltageVOLExternalMode"); }
        }

        private bool voltageRESExternalMode;

        public bool VoltageRESExternalMode
        {
            get { return voltageRESExternalMode; }
            set { voltageRESExternalMode = value; OnPropertyChanged("VoltageRESExternalMode"); }
        }

        /// <summary>
        /// Abstract, so each derived class chooses which set command and which acceptance callback
        /// to use.
        /// </summary>
        public abstract ICommand VoltageDIGExternalModeChangedCommand { get; }

        public abstract ICommand VoltageVOLExternalModeChangedCommand { get; }

        public abstract ICommand VoltageRESExternalModeChangedCommand { get; }

        /// <summary>
        /// Set from the connection state in InitialClass.
        /// </summary>
        private bool voltageExternalModeEnable;

        public bool VoltageExternalModeEnable
        {
            get { return voltageExternalModeEnable; }
            set { voltageExternalModeEnable = value; OnPropertyChanged("VoltageExternalModeEnable"); }
        }

        /// <summary>
        /// The current flags follow the same rule as the voltage ones, driven by
        /// UpdateCurrentExternalMode.
        /// </summary>
        private bool currentDIGExternalMode;

        public bool CurrentDIGExternalMode
        {
            get { return currentDIGExternalMode; }
            set { currentDIGExternalMode = value; OnPropertyChanged("CurrentDIGExternalMode"); }
        }

        private bool currentVOLExternalMode;

        public bool CurrentVOLExternalMode
        {
            get { return currentVOLExternalMode; }
            set { currentVOLExternalMode = value; OnPropertyChanged("CurrentVOLExternalMode"); }
        }

        private bool currentRESExternalMode;

        public bool CurrentRESExternalMode
        {
            get { return currentRESExternalMode; }
            set { currentRESExternalMode = value; OnPropertyChanged("CurrentRESExternalMode"); }
        }

        public abstract ICommand CurrentDIGExternalModeChangedCommand { get; }

        public abstract ICommand CurrentVOLExternalModeChangedCommand { get; }

        public abstract ICommand CurrentRESExternalModeChangedCommand { get; }

        private bool currentExternalModeEnable;

        public bool CurrentExternalModeEnable
        {
            get { return currentExternalModeEnable; }
            set { currentExternalModeEnable = value; OnPropertyChanged("CurrentExternalModeEnable"); }
        }
        #endregion

        #region Programming Range
        /// <summary>
        /// Driven by UpdateProgramingRange: "5" sets this flag, "10" sets ProgramingRange10, and
        /// any other answer clears both.
        /// </summary>
        private bool programingRange5;

        public bool ProgramingRange5
        {
            get { return programingRange5; }
            set { programingRange5 = value; OnPropertyChanged("ProgramingRange5"); }
        }

        private bool programingRange10;

        public bool ProgramingRange10
        {
            get { return programingRange10; }
            set { programingRange10 = value; OnPropertyChanged("ProgramingRange10"); }
        }

        private bool programingRangeEnable;

        public bool ProgramingRangeEnable
        {
            get { return programingRangeEnable; }
            set { programingRangeEnable = value; OnPropertyChanged("ProgramingRangeEnable"); }
        }

        /// <summary>
        /// The command is created on first access and then reused for this instance.
        /// </summary>
        private ICommand programingRange5Command;

        public ICommand ProgramingRange5Command
        {
            get { return programingRange5Command ?? (programingRange5Command = new RelayCommand(ProgramingRange5Execute)); }
        }

        /// <summary>
        /// Sends range "5". The interactive option wraps IsSetSYSTemRANGeAccepted, which receives
        /// the set result.
        /// </summary>
        private void ProgramingRange5Execute(object a) => Programming.SetSYSTemRANGe(Range5Parameter, GetInteractiveMsgOptin(IsSetSYSTemRANGeAccepted));

        private ICommand programingRange10Command;

        public ICommand ProgramingRange10Command
        {
            get { return programingRange10Command ?? (programingRange10Command = new RelayCommand(ProgramingRange10Execute)); }
        }

        private void ProgramingRange10Execute(object a) => Programming.SetSYSTemRANGe(Range10Parameter, GetInteractiveMsgOptin(IsSetSYSTemRANGeAccepted));

        /// <summary>
        /// Only an accepted set triggers a fresh range query. A rejection, a null answer or a
        /// non-set answer does nothing, so the flags keep their old values.
        /// </summary>
        private void IsSetSYSTemRANGeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage SetMessage = Answer as ReceivedSetMessage;
                if (SetMessage != null)
                {
                    if (SetMessage.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemRANGe(GetInteractiveMsgOptin(UpdateProgramingRange));
                    }
                }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Example: "VOL" is lowered to "vol" and sets VoltageVOLExternalMode, and "1" does the
        /// same. The answer is not trimmed, so " vol" matches nothing and clears all three flags. A
        /// null text, or a message that is not a query, leaves the flags unchanged.
        /// </summary>
        protected void UpdateVoltageExternalMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                string VoltageExternalModeAnswer = QueryMessage.GetAnswer();
                if (VoltageExternalModeAnswer != null)
                {
                    VoltageExternalModeAnswer = VoltageExternalModeAnswer.ToLower();
                    if (VoltageExternalModeAnswer == DIGVoltageExternalModeByTxt || VoltageExternalModeAnswer == DIGVoltageExternalModeByInt)
                    {
                        VoltageDIGExternalMode = true;
                    }
                    else if (VoltageExternalModeAnswer == VOLVoltageExternalModeByTxt || VoltageExternalModeAnswer == VOLVoltageExternalModeByInt)
                    {
                        VoltageVOLExternalMode = true;
                    }
                    else if (VoltageExternalModeAnswer == RESVoltageExternalModeByTxt || VoltageExternalModeAnswer == RESVoltageExternalModeByInt)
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
        /// Same rules as UpdateVoltageExternalMode, applied to the current flags. For example,
        /// "res" or "2" sets CurrentRESExternalMode.
        /// </summary>
        protected void UpdateCurrentExternalMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                string CurrentExternalModeAnswer = QueryMessage.GetAnswer();
                if (CurrentExternalModeAnswer != null)
                {
                    CurrentExternalModeAnswer = CurrentExternalModeAnswer.ToLower();
                    if (CurrentExternalModeAnswer == DIGCurrentExternalModeByTxt || CurrentExternalModeAnswer == DIGCurrentExternalModeByInt)
                    {
                        CurrentDIGExternalMode = true;
                    }
                    else if (CurrentExternalModeAnswer == VOLCurrentExternalModeByTxt || CurrentExternalModeAnswer == VOLCurrentExternalModeByInt)
                    {
                        CurrentVOLExternalMode = true;
                    }
                    else if (CurrentExternalModeAnswer == RESCurrentExternalModeByTxt || CurrentExternalModeAnswer == RESCurrentExternalModeByInt)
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
        /// Example: "10" sets ProgramingRange10. "10.0" or "5 " matches neither constant and clears
        /// both flags. ToLower has no effect on digit answers.
        /// </summary>
        protected void UpdateProgramingRange(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage QueryMessage)
            {
                string ProgramingRangeAnswer = QueryMessage.GetAnswer();
                if (ProgramingRangeAnswer != null)
                {
                    ProgramingRangeAnswer = ProgramingRangeAnswer.ToLower();
                    if (ProgramingRangeAnswer == Range5Parameter)
                    {
                        ProgramingRange5 = true;
                    }
                    else if (ProgramingRangeAnswer == Range10Parameter)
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

        #region Functions
        /// <summary>
        /// The base runs first, then the three enable flags follow the connection state. The panels
        /// are shown whether the device is connected or not.
        /// </summary>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);
            VoltageExternalModeEnable = ConnectionState;
            CurrentExternalModeEnable = ConnectionState;
            ProgramingRangeEnable = ConnectionState;
            ProgramingSourceModeVisibility = Visibility.Visible;
            DigitalSignalsVisibility = Visibility.Visible;
            AnalogSignalRemoteVisibility = Visibility.Visible;
        }
        #endregion
    }
}
