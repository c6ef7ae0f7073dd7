/*
 * Abstract view-model for the analog programming and digital signals tab of a DC supply, whose
 * properties reach the view through PropertyChanged notifications. The relay 1, relay 2 and ILC
 * toggle commands each disable their button and send the opposite of the shown state. An accepted
 * set answer then issues a read-back query, and that query's answer updates the shown state; the
 * button is re-enabled when the set answer arrives. The Update* handlers are protected so
 * subclasses can feed them from periodic queries, and UpdateLOCStatus derives local or remote mode
 * from bits 12 and 13 of an operation-condition value. InitializeViewModel runs the base
 * initialization and then InitialClass(true), which subclasses extend.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
using System.Globalization;
using System;

namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming
{
    internal abstract class BaseAnalogProgramingViewModel : BaseDCViewModel
    {
        private const string Name = "Analog Programming & Digital Signals";

        private const int AnalogSignalsVolatgeShiftBits = 12;
        private const int AnalogSignalsCurrentShiftBits = 13;

        /// <summary>
        /// Starts false; InitialClass sets it to the connection state, and every ILC query answer
        /// sets it true whether or not that answer could be parsed.
        /// </summary>
        protected bool HasAllQueriesReceived = false;

        #region Fileds

        private bool relay1;
        private bool relay1Enable;
        private bool relay2;
        private bool relay2Enable;
        private bool iLC;
        private bool iLCEnable;

        private bool lOC;

        private bool rEM;

        private Visibility analogSignalRemoteVisibility;
        #endregion Fileds

        #region Constructor
        /// <summary>
        /// Only sets the tab caption; the enable flags stay false until InitialClass runs.
        /// </summary>
        public BaseAnalogProgramingViewModel()
        {
            TabName = Name;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Shown relay 1 state; in this class it is written only by UpdateRelay1State, so a toggle
        /// shows up only after the read-back answer arrives.
        /// </summary>
        public bool Relay1
        {
            get
            {
                return relay1;
            }
            set
            {
                relay1 = value;
                OnPropertyChanged("Relay1");
            }
        }

        /// <summary>
        /// Gates the relay 1 button: cleared while a set command is outstanding and set again when
        /// its answer arrives.
        /// </summary>
        public bool Relay1Enable
        {
            get
            {
                return relay1Enable;
            }
            set
            {
                relay1Enable = value;
                OnPropertyChanged("Relay1Enable");
            }
        }

        public bool Relay2
        {
            get
            {
                return relay2;
            }
            set
            {
                relay2 = value;
                OnPropertyChanged("Relay2");
            }
        }

        public bool Relay2Enable
        {
            get
            {
                return relay2Enable;
            }
            set
            {
                relay2Enable = value;
                OnPropertyChanged("Relay2Enable");
            }
        }

        public bool ILC
        {
            get
            {
                return iLC;
            }
            set
            {
                iLC = value;
                OnPropertyChanged("ILC");
            }
        }

        public bool ILCEnable
        {
            get
            {
                return iLCEnable;
            }
            set
            {
                iLCEnable = value;
                OnPropertyChanged("ILCEnable");
            }
        }

        public bool LOC
        {
            get
            {
                return lOC;
            }
            set
            {
                lOC = value;
                OnPropertyChanged("LOC");
            }
        }
        public bool REM
        {
            get
            {
                return rEM;
            }
            set
            {
                rEM = value;
                OnPropertyChanged("REM");
            }
        }

        /// <summary>
        /// Collapsed by InitialEnablesProperties; the Z+ subclasses make it visible after calling
        /// the base.
        /// </summary>
        public Visibility AnalogSignalRemoteVisibility
        {
            get
            {
                return analogSignalRemoteVisibility;
            }
            set
            {
                analogSignalRemoteVisibility = value;
                OnPropertyChanged("AnalogSignalRemoteVisibility");
            }
        }
        #endregion Properties

        #region Commands
        private ICommand relay1Command;
        public ICommand Relay1Command => relay1Command ?? (relay1Command = new RelayCommand(Relay1Execute));
        /// <summary>
        /// Sends the inverse of the shown state, so Relay1 false sends On. The button is disabled
        /// first, so a second click cannot send another set before the answer returns.
        /// </summary>
        void Relay1Execute(object a)
        {
            Relay1Enable = false;
            var opt = GetInteractiveMsgOptin(IsSetOUTPutRELay1Accepted);
            if (!Relay1)
                Programming.SetOUTPutRELay1(On, opt);
            else
                Programming.SetOUTPutRELay1(Off, opt);
        }
        /// <summary>
        /// Re-enables the button whatever the answer. Only an accepted set answer triggers the
        /// read-back query, so a rejected or null answer leaves Relay1 at its previous value.
        /// </summary>
        void IsSetOUTPutRELay1Accepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage answer)
                {
                    if (answer.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutRELay1(GetInteractiveMsgOptin(UpdateRelay1State));
                    }
                }
            }

            Relay1Enable = true;
        }

        private ICommand relay2Command;
        public ICommand Relay2Command => relay2Command ?? (relay2Command = new RelayCommand(Relay2Execute));
        /// <summary>
        /// Same flow as relay 1: disable the button, send the inverse state, and wait for
        /// IsSetOUTPutRELay2Accepted.
        /// </summary>
        void Relay2Execute(object a)
        {
            Relay2Enable = false;
            var opt = GetInteractiveMsgOptin(IsSetOUTPutRELay2Accepted);
            if (!Relay2)
                Programming.SetOUTPutRELay2(On, opt);
            else
                Programming.SetOUTPutRELay2(Off, opt);
        }
        void IsSetOUTPutRELay2Accepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage answer)
                {
                    if (answer.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutRELay2(GetInteractiveMsgOptin(UpdateRelay2State));
                    }
                }
            }

            Relay2Enable = true;
        }

        private ICommand iLCCommand;
        public ICommand ILCCommand => iLCCommand ?? (iLCCommand = new RelayCommand(ILCExecute));
        /// <summary>
        /// Same flow as the relay commands, gated by ILCEnable.
        /// </summary>
        void ILCExecute(object a)
        {
            ILCEnable = false;
            var opt = GetInteractiveMsgOptin(IsSetOUTPutILCAccepted);
            if (!ILC)
                Programming.SetOUTPutILC(On, opt);
            else
                Programming.SetOUTPutILC(Off, opt);
        }
        void IsSetOUTPutILCAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage answer)
                {
                    if (answer.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutILC(GetInteractiveMsgOptin(UpdateILCState));
                    }
                }
            }

            ILCEnable = true;
        }

        private ICommand ignoreLOCCommand;
        public ICommand IgnoreLOCCommand => ignoreLOCCommand ?? (ignoreLOCCommand = new RelayCommand(IgnoreLOCExecute));
        /// <summary>
        /// Reassigns LOC and REM to themselves so their setters raise PropertyChanged; bound
        /// controls then show the model's values again instead of the user's click, and the device
        /// is not contacted.
        /// </summary>
        void IgnoreLOCExecute(object a)
        {
            LOC = LOC;
            REM = REM;
        }

        private ICommand ignoreREMCommand;
        public ICommand IgnoreREMCommand => ignoreREMCommand ?? (ignoreREMCommand = new RelayCommand(IgnoreREMExecute));
        /// <summary>
        /// Same re-notification as IgnoreLOCExecute, in the opposite order.
        /// </summary>
        void IgnoreREMExecute(object a)
        {
            REM = REM;
            LOC = LOC;
        }
        #endregion Commands

        #region Functions
        /// <summary>
        /// Overrides must call this base first, because it collapses AnalogSignalRemoteVisibility,
        /// which the Z+ overrides then make visible again.
        /// </summary>
        protected virtual void InitialClass(bool ConnectionState) 
        {
            InitialEnablesProperties(ConnectionState);
            HasAllQueriesReceived = ConnectionState;
        }

        private void InitialEnablesProperties(bool state)
        {
            ILCEnable = state;
            Relay1Enable = state;
            Relay2Enable = state;
            AnalogSignalRemoteVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The answer is lowercased, then On or "1" sets true and Off or "0" sets false. Any other
        /// text, an empty answer or a non-query message leaves the state unchanged.
        /// </summary>
        protected void UpdateRelay1State(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                var result = message.GetAnswer();
                if (!string.IsNullOrEmpty(result))
                {
                    result = result.ToLower();
                    if (result == On || result == "1")
                        Relay1 = true;
                    else if (result == Off || result == "0")
                        Relay1 = false;
                }
            }
        }
        protected void UpdateRelay2State(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                var result = message.GetAnswer();
                if (!string.IsNullOrEmpty(result))
                {
                    result = result.ToLower();
                    if (result == On || result == "1")
                        Relay2 = true;
                    else if (result == Off || result == "0")
                        Relay2 = false;
                }
            }
        }
        /// <summary>
        /// Unlike the relay handlers, this accepts an empty answer, which matches nothing. It also
        /// marks all queries received on every call.
        /// </summary>
        protected void UpdateILCState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                var result = message.GetAnswer();
                if (result != null)
                {
                    result=result.ToLower();
                    if (result == On || result == "1")
                        ILC = true;
                    else if (result == Off || result == "0")
                        ILC = false;
                }
            }
            HasAllQueriesReceived = true;
        }
    
        protected virtual void UpdateLOCStatus(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                var result = message.GetAnswer();
                if (result != null)
                {
                    // Under SCPI the register comes back as hex, so it is first converted to a
                    // decimal string; a non-hex answer makes int.Parse throw.
                    if (Programming.GetLanguage() == ELanguage.SCPI)
                        result = int.Parse(result, System.Globalization.NumberStyles.HexNumber).ToString();
                 
                    // Text that does not parse as an integer leaves LOC and REM unchanged.
                    if (int.TryParse(result, out int stat))
                    {
                        // Bit 12 (4096) or bit 13 (8192) set means remote. For example, the SCPI
                        // answer "3000" becomes 12288 with both bits set, giving LOC false and REM
                        // true, while "0" gives LOC true and REM false.
                        bool inRemoteFUsed = (stat & 0b0001_0000_0000_0000) != 0;
                        bool inLocalLockoutRemoteControlUsed = (stat & 0b0010_0000_0000_0000) != 0;
                        if (inRemoteFUsed || inLocalLockoutRemoteControlUsed)
                        {
                            LOC = false;
                            REM = true;
                        }
                        else
                        {
                            LOC = true;
                            REM = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The base initialization finishes before the enable flags are set, so the controls stay
        /// disabled until then.
        /// </summary>
        public async override Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            InitialClass(true);
        }
        #endregion

    }
}
