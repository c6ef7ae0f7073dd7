/*
 * Backs a protection settings tab for DC power supplies. It holds OVP, UVL/UVP and foldback mode
 * values as bindable properties, validates what the user types, and sends values to the device
 * through Programming. Each set action is a round trip: a Set call with an answer callback, then,
 * only when the device reports the command accepted, a matching Query whose callback writes the
 * device's value back into the Prog* property or mode flag shown on screen. InitializeViewModel
 * must run before the tab is used, because it fills the foldback tooltips, calls InitialClass to
 * reset enables and inputs, and registers the field validator. Series-specific subclasses override
 * the virtual execute, answer and InitialClass members.
 */
using System;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.GUI.ViewModels.Base;
using System.Windows.Input;
using VirtualControlPanel.DeviceAccess;
using System.Windows;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection
{
    /// <summary>
    /// Abstract base whose constructor only sets TabName, so every other field keeps its default
    /// value until InitializeViewModel runs.
    /// </summary>
    internal abstract class BaseProtectionViewModel : BaseDCViewModel
    {
        /// <summary>
        /// Defines Class Name 
        /// </summary>
        const string Name = nameof(Protection);
        /// <summary>
        /// OFF foldback mode value in int string
        /// </summary>
        protected const string FoldbackOFFModeByInt = "0";
        /// <summary>
        /// CC foldback mode value in int string
        /// </summary>
        protected const string FoldbackCCModeByInt = "1";
        /// <summary>
        /// CV foldback mode value in int string
        /// </summary>
        protected const string FoldbackCVModeByInt = "2";
        /// <summary>
        /// OFF foldback mode value in text string
        /// </summary>
        protected const string FoldbackOFFModeByTxt = "OFF";
        /// <summary>
        /// CC foldback mode value in text string
        /// </summary>
        protected const string FoldbackCCModeByTxt = "CC";
        /// <summary>
        /// CV foldback mode value in text string
        /// </summary>
        protected const string FoldbackCVModeByTxt = "CV";
        /// <summary>
        /// UVPUVLInputTitle becomes the UVLTitle label in InitialClass.
        /// </summary>
        protected const string UVPUVLInputTitle = "UVL/UVP";
        protected const string UVLInputTitle = "UVL";
        /// <summary>
        /// Each foldback tooltip is these two shared sentences plus one mode line, joined in
        /// InitializeViewModel; the trailing \n makes each part start on its own line.
        /// </summary>
        protected const string FoldbackFirstMessage = "Foldback mode is used to disable the power supply's output if a transition between operation modes occurs.\n";
        protected const string FoldbackSecondMessage = "Power supply turns output off after a specified delay if there is a transition into CV mode or into CC mode.\n";
        protected const string FoldbackOffMessage = "OFF - Disable foldback mode.";
        protected const string FoldbackCCMessage = "CC – Enable Constant Current (CC) Foldback mode.";
        protected const string FoldbackCVMessage = "CV – Enable Constant Voltage (CV) Foldback mode.";
        /// <summary>
        /// Filled from numeric query answers by UpdateOVPMax, UpdateOVPMin, UpdateUVLMax and
        /// UpdateUVLMin, and reset to empty by InitialMembers.
        /// </summary>
        string OVPMax;
        string OVPMin;
        string UVLMax;
        string UVLMin;
        /// <summary>
        /// Flag to show webilel query reading has all queries received
        /// </summary>
        protected bool HasAllQueriesReceived;
        /// <summary>
        /// Input* fields hold what the user typed; Prog* fields hold the value last read back from
        /// the device; each *Enable flag gates the matching control.
        /// </summary>
        private string inputOVP;
        private string progOVP;
        private bool uVP;
        private bool uVPEnable;
        private string inputUVL;
        private string progUVL;
        private bool foldbackCCMode;
        private bool foldbackCCModeEnable;
        private bool foldbackCVMode;
        private bool foldbackCVModeEnable;
        private bool foldbackOFFMode;
        private bool foldbackOFFModeEnable;
        private Visibility uVPVisibility;
        private string uVLTitle;
        private string foldbackOffToolTip;
        private string foldbackCVToolTip;
        private string foldbackCCToolTip;

        public BaseProtectionViewModel()
        {
            // update
            TabName = Name;
        }

        /// <summary>
        /// Registered in InitializeViewModel and called with a bound property name; it returns a
        /// warning text, or null when the entry is acceptable. An empty box is acceptable, so
        /// clearing a field shows no error. For example "12.5" passes, "-1" returns the
        /// positive-numbers warning, and "abc" returns the numbers-only warning.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputOVP))
            {
                if (string.IsNullOrEmpty(InputOVP))
                {
                    return null;
                }

                // Zero passes because only values below 0 are rejected; no upper bound is checked
                // here.
                var isNumber = double.TryParse(InputOVP, out double doubleValue);
                if (isNumber)
                {
                    if (doubleValue < 0)
                    {
                        return UserWarnings.PositiveNumbersOnlyMessage;
                    }
                }
                else
                {
                    // The MAX and MIN keywords pass only on ZPlus or GenesysPlusDC under SCPI. The
                    // comparison is on lowercased text, so any mix of case is matched.
                    if (InputOVP?.ToLower() == MaxParameterPrefix || InputOVP?.ToLower() == MinParameterPrefix)
                        if ((Product.GetSeries() == ESeries.ZPlus || Product.GetSeries() == ESeries.GenesysPlusDC) && Programming.GetLanguage() == ELanguage.SCPI)
                        {
                            return null;
                        }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputUVL))
            {
                // Same rules as for InputOVP, applied to the UVL entry.
                if (string.IsNullOrEmpty(InputUVL))
                {
                    return null;
                }

                var isNumber = double.TryParse(InputUVL, out double doubleValue);
                if (isNumber)
                {
                    if (doubleValue < 0)
                    {
                        return UserWarnings.PositiveNumbersOnlyMessage;
                    }
                }
                else
                {
                    if (InputUVL?.ToLower() == MaxParameterPrefix || InputUVL?.ToLower() == MinParameterPrefix)
                        if ((Product.GetSeries() == ESeries.ZPlus || Product.GetSeries() == ESeries.GenesysPlusDC) && Programming.GetLanguage() == ELanguage.SCPI)
                        {
                            return null;
                        }

                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            // Any other property name has no rule in this method; the ZPlus subclass registers its
            // own delegate for its delay fields.
            return null;
        }

        /// <summary>
        /// The setter has no equality check, so every assignment raises PropertyChanged.
        /// </summary>
        public string InputOVP
        {
            get
            {
                return inputOVP;
            }

            set
            {
                inputOVP = value;
                OnPropertyChanged(nameof(InputOVP));
            }
        }

        public string ProgOVP
        {
            get
            {
                return progOVP;
            }

            set
            {
                progOVP = value;
                OnPropertyChanged(nameof(ProgOVP));
            }
        }

        public string InputOVPWatermark
        {
            get
            {
                return "Set OVP";
            }
        }

        /// <summary>
        /// Reflects the device state as read back by UpdateUVP; UVPExecute reads it to decide which
        /// state to send.
        /// </summary>
        public bool UVP
        {
            get
            {
                return uVP;
            }

            set
            {
                uVP = value;
                OnPropertyChanged(nameof(UVP));
            }
        }

        /// <summary>
        /// Cleared while a UVP change is in flight and set back by the answer handler, so the
        /// control cannot be clicked again meanwhile.
        /// </summary>
        public bool UVPEnable
        {
            get
            {
                return uVPEnable;
            }

            set
            {
                uVPEnable = value;
                OnPropertyChanged(nameof(UVPEnable));
            }
        }

        public string InputUVL
        {
            get
            {
                return inputUVL;
            }

            set
            {
                inputUVL = value;
                OnPropertyChanged(nameof(InputUVL));
            }
        }

        public string ProgUVL
        {
            get
            {
                return progUVL;
            }

            set
            {
                progUVL = value;
                OnPropertyChanged(nameof(ProgUVL));
            }
        }

        public string InputUVLWatermark
        {
            get
            {
                return "Set UVL";
            }
        }

        public bool FoldbackCCMode
        {
            get
            {
                return foldbackCCMode;
            }

            set
            {
                foldbackCCMode = value;
                OnPropertyChanged(nameof(FoldbackCCMode));
            }
        }

        public bool FoldbackCCModeEnable
        {
            get
            {
                return foldbackCCModeEnable;
            }

            set
            {
                foldbackCCModeEnable = value;
                OnPropertyChanged(nameof(FoldbackCCModeEnable));
            }
        }

        public bool FoldbackCVMode
        {
            get
            {
                return foldbackCVMode;
            }

            set
            {
                foldbackCVMode = value;
                OnPropertyChanged(nameof(FoldbackCVMode));
            }
        }

        public bool FoldbackCVModeEnable
        {
            get
            {
                return foldbackCVModeEnable;
            }

            set
            {
                foldbackCVModeEnable = value;
                OnPropertyChanged(nameof(FoldbackCVModeEnable));
            }
        }

        public bool FoldbackOFFMode
        {
            get
            {
                return foldbackOFFMode;
            }

            set
            {
                foldbackOFFMode = value;
                OnPropertyChanged(nameof(FoldbackOFFMode));
            }
        }

        public bool FoldbackOFFModeEnable
        {
            get
            {
                return foldbackOFFModeEnable;
            }

            set
            {
                foldbackOFFModeEnable = value;
                OnPropertyChanged(nameof(FoldbackOFFModeEnable));
            }
        }

        /// <summary>
        /// Set to Visible in InitializeViewModel.
        /// </summary>
        public Visibility UVPVisibility
        {
            get
            {
                return uVPVisibility;
            }

            set
            {
                uVPVisibility = value;
                OnPropertyChanged(nameof(UVPVisibility));
            }
        }

        public string UVLTitle
        {
            get
            {
                return uVLTitle;
            }

            set
            {
                uVLTitle = value;
                OnPropertyChanged(nameof(UVLTitle));
            }
        }

        public string FoldbackOffToolTip
        {
            get
            {
                return foldbackOffToolTip;
            }

            set
            {
                foldbackOffToolTip = value;
                OnPropertyChanged(nameof(FoldbackOffToolTip));
            }
        }

        public string FoldbackCVToolTip
        {
            get
            {
                return foldbackCVToolTip;
            }

            set
            {
                foldbackCVToolTip = value;
                OnPropertyChanged(nameof(FoldbackCVToolTip));
            }
        }

        public string FoldbackCCToolTip
        {
            get
            {
                return foldbackCCToolTip;
            }

            set
            {
                foldbackCCToolTip = value;
                OnPropertyChanged(nameof(FoldbackCCToolTip));
            }
        }


        private ICommand setOVPCommand;
        /// <summary>
        /// The RelayCommand is created on the first get and the same instance is returned
        /// afterwards.
        /// </summary>
        public ICommand SetOVPCommand
        {
            get
            {
                if (setOVPCommand == null)
                {
                    setOVPCommand = new RelayCommand(
                        new Action<object>(SetOVPExecute));
                }

                return setOVPCommand;
            }
        }

        /// <summary>
        /// Sends the InputOVP text unchanged, so a MAX or MIN keyword allowed by Validation reaches
        /// the device as text; IsOVPAccepted receives the device's answer.
        /// </summary>
        void SetOVPExecute(object a)
        {
            Programming.SetVOLTagePROTectionLEVel(InputOVP, GetInteractiveMsgOptin(IsOVPAccepted));
        }

        /// <summary>
        /// to reflect what is the output on the UI taking into consideration the answer and recheck the value programed to the device internally or query reading 
        /// </summary>
        private void IsOVPAccepted(IReceivedMessage Answer)
        {
            // A null answer, a non-set answer or a rejected command ends here with no query, so
            // ProgOVP keeps its earlier value.
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage receivedSetMessage)
                {
                    if (receivedSetMessage.IsCommandAccepted())
                    {
                        // Reading back shows the value the device reports rather than the typed
                        // text; UpdateProgOVP receives that answer.
                        Programming.QueryVOLTagePROTectionLEVel(GetInteractiveMsgOptin(UpdateProgOVP));
                    }
                }

            }
        }

        private ICommand uVPCommand;
        public virtual ICommand UVPCommand
        {
            get
            {
                if (uVPCommand == null)
                {
                    uVPCommand = new RelayCommand(
                        new Action<object>(UVPExecute));
                }

                return uVPCommand;
            }
        }

        /// <summary>
        /// Toggles the state by sending the opposite of the current UVP value; UVPEnable stays
        /// false until the answer handler sets it again.
        /// </summary>
        protected virtual void UVPExecute(object a)
        {
            // update
            UVPEnable = false;
            if (!UVP)
            {
                Programming.SetVOLTagePROTectionLOWSTATe(On, GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWSTATeAccepted));
            }
            else
            {
                Programming.SetVOLTagePROTectionLOWSTATe(Off, GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWSTATeAccepted));
            }
        }

        /// <summary>
        /// UVPEnable is set back to true after every branch, including null, non-set or rejected
        /// answers.
        /// </summary>
        protected virtual void IsSetVOLTagePROTectionLOWSTATeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage receivedSetMessage)
                {
                    if (receivedSetMessage.IsCommandAccepted())
                    {
                        // The query answer goes to UpdateUVP, which sets UVP from it.
                        Programming.QueryVOLTagePROTectionLOWSTATe(GetInteractiveMsgOptin(UpdateUVP));
                    }
                }
            }
            // update
            UVPEnable = true;
        }

        private ICommand setUVLCommand;
        public virtual ICommand SetUVLCommand
        {
            get
            {
                if (setUVLCommand == null)
                {
                    setUVLCommand = new RelayCommand(
                        new Action<object>(SetUVLExecute));
                }

                return setUVLCommand;
            }
        }

        /// <summary>
        /// Same round trip as OVP: set InputUVL, then on acceptance query the level back into
        /// ProgUVL through UpdateProgUVL.
        /// </summary>
        protected virtual void SetUVLExecute(object a)
        {
            Programming.SetVOLTagePROTectionLOWLEVel(InputUVL, GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWLEVelAccepted));
        }

        protected virtual void IsSetVOLTagePROTectionLOWLEVelAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage receivedSetMessage)
                {
                    if (receivedSetMessage.IsCommandAccepted())
                    {
                        Programming.QueryVOLTagePROTectionLOWLEVel(GetInteractiveMsgOptin(UpdateProgUVL));
                    }
                }
            }
        }

        private ICommand foldbackOFFModeChangedCommand;
        public ICommand FoldbackOFFModeChangedCommand
        {
            get
            {
                if (foldbackOFFModeChangedCommand == null)
                {
                    foldbackOFFModeChangedCommand = new RelayCommand(
                        new Action<object>(FoldbackOFFModeChangedExecute));
                }

                return foldbackOFFModeChangedCommand;
            }
        }

        /// <summary>
        /// Each of the three foldback commands sends its mode's integer code ("0" OFF, "1" CC, "2"
        /// CV), and all three share one acceptance handler.
        /// </summary>
        private void FoldbackOFFModeChangedExecute(object a)
        {
            Programming.SetOUTPutPROTectionFOLDback(FoldbackOFFModeByInt, GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackAccepted));
        }

        private ICommand foldbackCCModeChangedCommand;
        public ICommand FoldbackCCModeChangedCommand
        {
            get
            {
                if (foldbackCCModeChangedCommand == null)
                {
                    foldbackCCModeChangedCommand = new RelayCommand(
                        new Action<object>(FoldbackCCModeChangedExecute));
                }

                return foldbackCCModeChangedCommand;
            }
        }

        private void FoldbackCCModeChangedExecute(object a)
        {
            Programming.SetOUTPutPROTectionFOLDback(FoldbackCCModeByInt, GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackAccepted));
        }

        private ICommand foldbackCVModeChangedCommand;
        public ICommand FoldbackCVModeChangedCommand
        {
            get
            {
                if (foldbackCVModeChangedCommand == null)
                {
                    foldbackCVModeChangedCommand = new RelayCommand(
                        new Action<object>(FoldbackCVModeChangedExecute));
                }

                return foldbackCVModeChangedCommand;
            }
        }

        private void FoldbackCVModeChangedExecute(object a)
        {
            Programming.SetOUTPutPROTectionFOLDback(FoldbackCVModeByInt, GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackAccepted));
        }

        /// <summary>
        /// On acceptance the current mode is queried, and UpdateProgFoldbackMode maps the answer to
        /// the mode flags.
        /// </summary>
        private void IsSetOUTPutPROTectionFOLDbackAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage receivedSetMessage)
                {
                    if (receivedSetMessage.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDback(GetInteractiveMsgOptin(UpdateProgFoldbackMode));
                    }
                }
            }
        }

        /// <summary>
        /// Order is title, enable flags, members, then inputs. It is virtual, and the ZPlus
        /// override calls this first before resetting its own delay fields.
        /// </summary>
        protected virtual void InitialClass()
        {
            // update
            UVLTitle = UVPUVLInputTitle;

            // enable/disable normal
            InitialEnablesProperties();

            // initial members
            InitialMembers();

            // initial inputs
            InitialInputs();
        }

        private void InitialEnablesProperties()
        {
            FoldbackOFFModeEnable = true;
            FoldbackCCModeEnable = true;
            FoldbackCVModeEnable = true;
            UVPEnable = true;
        }

        private void InitialInputs()
        {
            InputOVP = string.Empty;
            ProgOVP = string.Empty;
            InputUVL = string.Empty;
            ProgUVL = string.Empty;
        }

        /// <summary>
        /// HasAllQueriesReceived starts as true.
        /// </summary>
        private void InitialMembers()
        {
            OVPMax = string.Empty;
            OVPMin = string.Empty;
            UVLMax = string.Empty;
            UVLMin = string.Empty;
            HasAllQueriesReceived = true;
        }

        /// <summary>
        /// Only numeric answers are shown. ProgOVP is rewritten when its current text is not a
        /// number or parses to a different value. For example, with ProgOVP "5" and the answer
        /// "5.00", both parse to 5, so "5" stays; with ProgOVP empty, "5.00" is stored as received.
        /// </summary>
        protected void UpdateProgOVP(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                var isAnswerNumber = double.TryParse(receivedAnswer, out double doubleAnswer);
                if (isAnswerNumber)
                {
                    var inputOVPIsNumber = double.TryParse(ProgOVP, out double inputOVPDoubleValue);
                    if (inputOVPIsNumber)
                    {
                        if (inputOVPDoubleValue != doubleAnswer)
                        {
                            ProgOVP = receivedAnswer;
                        }
                    }
                    else
                    {
                        ProgOVP = receivedAnswer;
                    }
                }
            }
            // Set for any answer, including non-query or non-numeric ones.
            HasAllQueriesReceived = true;
        }

        /// <summary>
        /// Stores the parsed value re-formatted, so an answer of "5.00" is kept as "5"; non-numeric
        /// answers leave OVPMax unchanged.
        /// </summary>
        protected void UpdateOVPMax(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                var isAnswerNumber = double.TryParse(receivedAnswer, out double doubleAnswer);
                if (isAnswerNumber)
                {
                    OVPMax = doubleAnswer.ToString();
                }
            }
        }

        protected void UpdateOVPMin(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                var isAnswerNumber = double.TryParse(receivedAnswer, out double doubleAnswer);
                if (isAnswerNumber)
                {
                    OVPMin = doubleAnswer.ToString();
                }
            }
        }

        /// <summary>
        /// Same comparison as UpdateProgOVP, so an answer equal in value to the shown ProgUVL
        /// leaves its text as it is.
        /// </summary>
        protected void UpdateProgUVL(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                var isAnswerNumber = double.TryParse(receivedAnswer, out double doubleAnswer);
                if (isAnswerNumber)
                {
                    var inputUVLIsNumber = double.TryParse(ProgUVL, out double inputUVLDoubleValue);
                    if (inputUVLIsNumber)
                    {
                        if (inputUVLDoubleValue != doubleAnswer)
                        {
                            ProgUVL = receivedAnswer;
                        }
                    }
                    else
                    {
                        ProgUVL = receivedAnswer;
                    }
                }
            }
        }

        /// <summary>
        /// The answer is lowercased and then compared with On or "1" and with Off or "0"; any other
        /// text, or a null answer, leaves UVP unchanged.
        /// </summary>
        protected virtual void UpdateUVP(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                if (receivedAnswer != null)
                {
                    receivedAnswer = receivedAnswer.ToLower();
                    if (receivedAnswer == On || receivedAnswer == "1")
                    {
                        UVP = true;
                    }
                    else if (receivedAnswer == Off || receivedAnswer == "0")
                    {
                        UVP = false;
                    }
                }
            }
        }

        protected void UpdateUVLMax(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                var isAnswerNumber = double.TryParse(receivedAnswer, out double doubleAnswer);
                if (isAnswerNumber)
                {
                    UVLMax = doubleAnswer.ToString();
                }
            }
        }

        protected void UpdateUVLMin(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                var isAnswerNumber = double.TryParse(receivedAnswer, out double doubleAnswer);
                if (isAnswerNumber)
                {
                    UVLMin = doubleAnswer.ToString();
                }
            }
        }

        /// <summary>
        /// Accepts either the text or the integer form. For example "CC" is lowercased to "cc" and
        /// matches FoldbackCCModeByTxt.ToLower(), and "1" matches FoldbackCCModeByInt. Only the
        /// matched flag is set to true, and only when it is not already true; the other two flags
        /// are not touched here, and an unknown answer changes nothing.
        /// </summary>
        protected virtual void UpdateProgFoldbackMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQueryMessage)
            {
                var receivedAnswer = receivedQueryMessage.GetAnswer();
                if (receivedAnswer != null)
                {
                    receivedAnswer = receivedAnswer.ToLower();
                    if (receivedAnswer == FoldbackOFFModeByTxt.ToLower() || receivedAnswer == FoldbackOFFModeByInt)
                    {
                        // update
                        if (!FoldbackOFFMode)
                        {
                            FoldbackOFFMode = true;
                        }
                    }
                    else if (receivedAnswer == FoldbackCCModeByTxt.ToLower() || receivedAnswer == FoldbackCCModeByInt)
                    {
                        // update
                        if (!FoldbackCCMode)
                        {
                            FoldbackCCMode = true;
                        }
                    }
                    else if (receivedAnswer == FoldbackCVModeByTxt.ToLower() || receivedAnswer == FoldbackCVModeByInt)
                    {
                        // update
                        if (!FoldbackCVMode)
                        {
                            FoldbackCVMode = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base initialization runs first, then the tooltips and visibility are set, the state
        /// is reset, and finally the validator is added.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            // update common initialization
            await base.InitializeViewModel(); //BaseDCViewModel

            // update
            FoldbackOffToolTip = FoldbackFirstMessage +
                FoldbackSecondMessage +
                FoldbackOffMessage;
            FoldbackCCToolTip = FoldbackFirstMessage +
                FoldbackSecondMessage +
                FoldbackCCMessage;
            FoldbackCVToolTip = FoldbackFirstMessage +
                FoldbackSecondMessage +
                FoldbackCVMessage;

            // update
            UVPVisibility = Visibility.Visible;

            // InitialClass is virtual, so a subclass override such as the ZPlus one runs here as
            // well.
            InitialClass();

            AddValidationDelegate(Validation);
        }
    }
}
