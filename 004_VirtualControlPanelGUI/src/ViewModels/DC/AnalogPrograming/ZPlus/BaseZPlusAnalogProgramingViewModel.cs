/*
 * Z+ specializations of the analog programming view-model. The abstract Z+ base shows the digital
 * signal and analog remote sections after the common initialization. The GEN variant adds a
 * shut-off polarity (SOP) choice, with its own set, acceptance and read-back flow. On each timer
 * tick it polls both relays, the operation condition, SOP and ILC. The SCPI variant polls the same
 * values except SOP. Polling uses non-interactive message options and feeds the shared Update*
 * handlers from the base class.
 */
using System.Windows;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.Products.Enums;
using System.Windows.Input;

namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.ZPlus
{
    internal abstract class BaseZPlusAnalogProgramingViewModel: BaseAnalogProgramingViewModel
    {
        #region Fileds
        private Visibility digitalSignalsVisibility;
        #endregion Fileds
      
        #region Properties

        public Visibility DigitalSignalsVisibility
        {
            get
            {
                return digitalSignalsVisibility;
            }
            set
            {
                digitalSignalsVisibility = value;
                OnPropertyChanged("DigitalSignalsVisibility");
            }
        }
        #endregion Properties

        #region Functions
        /// <summary>
        /// Calls the base first, since the base collapses AnalogSignalRemoteVisibility and this
        /// override must turn it back on.
        /// </summary>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);
            DigitalSignalsVisibility = Visibility.Visible;
            AnalogSignalRemoteVisibility = Visibility.Visible;

        }
        #endregion

    }
    internal class ZPlusGENAnalogProgramingViewModel : BaseZPlusAnalogProgramingViewModel
    {
        #region Fileds

        /// <summary>
        /// Lowercase tokens compared against the lowercased SOP query answer.
        /// </summary>
        string NegativePrefix = "neg";
        string PositivePrefix = "pos";
        private Visibility shutOffPolarityVisibility;

        private bool pOSSOP;

        private bool nEGSOP;

        private bool sOPEnable;
        #endregion Fileds

        #region Constructor
        
        /// <summary>
        /// Registers TimerFunction as the periodic callback through OnTimerElapsed.
        /// </summary>
        public ZPlusGENAnalogProgramingViewModel() 
        {
            OnTimerElapsed = TimerFunction;
        }
        #endregion Constructor
      
        #region Properties
        public Visibility ShutOffPolarityVisibility
        {
            get
            {
                return shutOffPolarityVisibility;
            }
            set
            {
                shutOffPolarityVisibility = value;
                OnPropertyChanged("ShutOffPolarityVisibility");
            }
        }
        /// <summary>
        /// Set true by a "pos" SOP answer in UpdateSOPState.
        /// </summary>
        public bool POSSOP
        {
            get
            {
                return pOSSOP;
            }
            set
            {
                pOSSOP = value;
                OnPropertyChanged("POSSOP");
            }
        }

        public bool NEGSOP
        {
            get
            {
                return nEGSOP;
            }
            set
            {
                nEGSOP = value;
                OnPropertyChanged("NEGSOP");
            }
        }

        public bool SOPEnable
        {
            get
            {
                return sOPEnable;
            }
            set
            {
                sOPEnable = value;
                OnPropertyChanged("SOPEnable");
            }
        }
        #endregion Properties

        #region Commands
        private ICommand pOSSOPCommand;
        public ICommand POSSOPCommand => pOSSOPCommand ?? (pOSSOPCommand = new RelayCommand(POSSOPChangedExecute));
        /// <summary>
        /// Sends "1" for positive polarity; the shown polarity changes only after the read-back
        /// query answers.
        /// </summary>
        void POSSOPChangedExecute(object a)
        {
            Programming.SetSOP("1", GetInteractiveMsgOptin(IsSetSOPAccepted));
        }
           
        private ICommand nEGSOPCommand;
        public ICommand NEGSOPCommand => nEGSOPCommand ?? (nEGSOPCommand = new RelayCommand(NEGSOPChangedExecute));
        /// <summary>
        /// Sends "0" for negative polarity, through the same acceptance callback as the positive
        /// command.
        /// </summary>
        void NEGSOPChangedExecute(object a)
        { 
            Programming.SetSOP("0", GetInteractiveMsgOptin(IsSetSOPAccepted));
           
        }
        /// <summary>
        /// Unlike the relay commands, SOPEnable is not cleared before sending, but it is set true
        /// here whatever the answer.
        /// </summary>
        void IsSetSOPAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage answer)
                {
                    if (answer.IsCommandAccepted())
                    {
                        Programming.QuerySOP(GetInteractiveMsgOptin(UpdateSOPState));
                    }
                }
            }

            SOPEnable = true;
        }
        /// <summary>
        /// After lowercasing, "neg" sets NEGSOP and "pos" sets POSSOP. Other text, an empty answer
        /// or a non-query message changes neither flag.
        /// </summary>
        private void UpdateSOPState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage message)
            {
                
                var result = message.GetAnswer();
                if (!string.IsNullOrEmpty(result))
                {
                    result= result.ToLower();
                    if (result == NegativePrefix || result == NegativePrefix)
                        NEGSOP = true;
                    else if (result == PositivePrefix || result == PositivePrefix)
                        POSSOP = true;
                }
            }

            
        }
        #endregion Commands
        #region
        /// <summary>
        /// Issues five non-interactive queries per tick, with ILC requested last; its handler marks
        /// all queries received.
        /// </summary>
        private void TimerFunction(object a)
        {
             Programming.QueryOUTPutRELay1(GetNonInteractiveMsgOptin(UpdateRelay1State));
             Programming.QueryOUTPutRELay2(GetNonInteractiveMsgOptin(UpdateRelay2State));
             Programming.QuerySTATusOPERationCONDition(GetNonInteractiveMsgOptin(UpdateLOCStatus));
             Programming.QuerySOP(GetNonInteractiveMsgOptin(UpdateSOPState));
             Programming.QueryOUTPutILC(GetNonInteractiveMsgOptin(UpdateILCState));
        }
        #endregion
        #region Functions

        /// <summary>
        /// SOPEnable follows the connection state, so the polarity options are usable only when
        /// connected.
        /// </summary>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);
            ShutOffPolarityVisibility = Visibility.Visible;
            SOPEnable = ConnectionState;

        }

        #endregion

    }
    /// <summary>
    /// SCPI variant with no SOP controls; its timer polls the same values as GEN except SOP.
    /// </summary>
    internal class ZPlusSCPIAnalogProgramingViewModel : BaseZPlusAnalogProgramingViewModel
    {

        #region Constructor
        public ZPlusSCPIAnalogProgramingViewModel()
        {
            OnTimerElapsed = TimerFunction;
        }
        #endregion Constructor

        #region
        /// <summary>
        /// Four non-interactive queries per tick, with ILC again requested last.
        /// </summary>
        private void TimerFunction(object a)
        {
            Programming.QueryOUTPutRELay1(GetNonInteractiveMsgOptin(UpdateRelay1State));
            Programming.QueryOUTPutRELay2(GetNonInteractiveMsgOptin(UpdateRelay2State));
            Programming.QuerySTATusOPERationCONDition(GetNonInteractiveMsgOptin(UpdateLOCStatus));
            Programming.QueryOUTPutILC(GetNonInteractiveMsgOptin(UpdateILCState));
        }
        #endregion

     
    }

}
