/*
 * Supplies the delay limits for this unit type. User actions on the delay, under-voltage and
 * shut-off polarity controls are turned into Programming set commands. Each set command passes a
 * callback through GetNonInteractiveMsgOptin. A set callback acts only on a ReceivedSetMessage
 * that reports acceptance, and then sends follow-up queries. Each query callback acts only on a
 * ReceivedQueryMessage whose answer parses, and updates the bound properties. Delays are
 * multiplied by 10 before sending and divided by 10 when read back. Three tab timer callbacks
 * return lists of query messages, each tied to its update callback, for the control, protection
 * and analog-programming tabs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.ZPlus
{
    internal class ZPlusGENUnitViewModel : BaseZPlusUnitViewModel
    {
        #region Members

        /// <summary>
        /// Factor between the delay the user sees and the integer sent to the device. A typed 2.5
        /// is sent as 25, and a read-back of 25 is shown as 2.5.
        /// </summary>
        private const int ConverFromGENToSCPIScale = 10;

        /// <summary>
        /// With the ×10 scale, 25.5 matches a device value of 255. They are passed to the base
        /// validator.
        /// </summary>
        private const int MinFoldbackDelay = 0;
        private const double MaxFoldbackDelay = 25.5;
        private const int MinUVLDelay = 0;
        private const double MaxUVLDelay = 25.5;
        /// <summary>
        /// Backing fields for the shut-off polarity controls and for the lazily created commands.
        /// </summary>
        private Visibility shutOffPolarityVisibility;
        private bool pOSSOP;
        private bool nEGSOP;
        private bool sOPEnable;
        private ICommand uVPCommand;
        private ICommand setUVLCommand;

        private ICommand pOSSOPCommand;
        private ICommand nEGSOPCommand;

        /// <summary>
        /// Lower-case answers that UpdateSOPState compares the lowered reply against.
        /// </summary>
        private string NegativePrefix = "neg";
        private string PositivePrefix = "pos";
        #endregion

        #region Constructor 
        /// <summary>
        /// Passes this class's constants to the base, so typed delays from 0 to 25.5 pass
        /// Validation.
        /// </summary>
        public ZPlusGENUnitViewModel(IDevicePropModel DevicePropertiesExtended)
           : base(DevicePropertiesExtended, MinFoldbackDelay, MaxFoldbackDelay, MinUVLDelay, MaxUVLDelay)
        {

        }
        #endregion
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
        /// UpdateSOPState sets POSSOP and NEGSOP together, so after a recognised reply exactly one
        /// of them is true.
        /// </summary>
        public bool POSSOP
        {
            get { return pOSSOP; }
            set
            {
                pOSSOP = value;
                OnPropertyChanged("POSSOP");
            }
        }
        public bool NEGSOP
        {
            get { return nEGSOP; }
            set
            {
                nEGSOP = value;
                OnPropertyChanged("NEGSOP");
            }
        }

        /// <summary>
        /// SOPEnable is false after InitialClass and becomes true once connected. It is also set
        /// true after every SOP set reply, whether or not the set was accepted.
        /// </summary>
        public bool SOPEnable
        {
            get { return sOPEnable; }
            set
            {
                sOPEnable = value;
                OnPropertyChanged("SOPEnable");
            }
        }
        #region Methods
        /// <summary>
        /// Does nothing if the text does not parse. Otherwise the value is scaled and the cast
        /// truncates toward zero: 1.27 becomes (int)12.7 = 12, and 0.05 becomes 0.
        /// </summary>
        protected override void SetUVLDelayExecute(object a)
        {
            double inputValue;
            if (double.TryParse(InputUVLDelay, out inputValue))
            {
                int dlayToSet = (int)(inputValue * ConverFromGENToSCPIScale);

                Programming.SetOUTPutPROTectionFOLDbackDELay(
                dlayToSet.ToString(),
                GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWDELayAccepted));
            }
        }
        /// <summary>
        /// A null reply, a reply that is not a set reply, or a rejected set sends no query and
        /// leaves the Prog values unchanged. On acceptance, the delay is queried and the answer
        /// goes to UpdateProgUVLDelay.
        /// </summary>
        protected override void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage message = Answer as ReceivedSetMessage;
                if (message != null)
                {
                    if (message.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgUVLDelay));
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same scale and truncation as SetUVLDelayExecute, so 2.49 is sent as 24.
        /// </summary>
        protected override void SetFoldbackDelayExecute(object a)
        {
            double inputValue;
            if (double.TryParse(InputFoldbackDelay, out inputValue))
            {
                int dlayToSet = (int)(inputValue * ConverFromGENToSCPIScale);

                Programming.SetOUTPutPROTectionFOLDbackDELay(
                dlayToSet.ToString(),
                GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }
        /// <summary>
        /// On acceptance, the foldback delay is queried again so that ProgFoldbackDelay shows the
        /// value the device actually holds.
        /// </summary>
        protected override void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage message = Answer as ReceivedSetMessage;
                if (message != null)
                {
                    if (message.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
                    }
                }
            }
        }

        /// <summary>
        /// The command is created on the first get and reused. It runs this class's UVPExecute.
        /// </summary>
        public override ICommand UVPCommand
        {
            get
            {
                if (uVPCommand == null)
                {
                    uVPCommand = new RelayCommand(UVPExecute);
                }

                return uVPCommand;
            }
        }

        /// <summary>
        /// Disables the UVP control until IsSetVOLTagePROTectionLOWSTATeAccepted runs, then sends
        /// ProgUVL using the command chosen by the current UVP flag.
        /// </summary>
        protected override void UVPExecute(object a)
        {
            UVPEnable = false;
            if (!UVP)
            {
                Programming.SetVOLTagePROTectionLOWSTATe(
                    ProgUVL,
                    GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWSTATeAccepted));
            }
            else
            {
                Programming.SetVOLTagePROTectionLOWLEVel(
                    ProgUVL,
                    GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWSTATeAccepted));
            }
        }
        /// <summary>
        /// UVPEnable is set back to true on every path, including a null or rejected reply. On
        /// acceptance, both level and state are queried. UpdateUVL and UpdateUVP both write ProgUVL
        /// and UVP, so whichever answer is handled last decides the UVP flag.
        /// </summary>
        protected override void IsSetVOLTagePROTectionLOWSTATeAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage message = Answer as ReceivedSetMessage;
                if (message != null)
                {
                    if (message.IsCommandAccepted())
                    {
                        Programming.QueryVOLTagePROTectionLOWLEVel(GetNonInteractiveMsgOptin(UpdateUVL));
                        Programming.QueryVOLTagePROTectionLOWSTATe(GetNonInteractiveMsgOptin(UpdateUVP));
                    }
                }
            }
            UVPEnable = true;
        }

        public override ICommand SetUVLCommand
        {
            get
            {
                if (setUVLCommand == null)
                {
                    setUVLCommand = new RelayCommand(SetUVLExecute);
                }

                return setUVLCommand;
            }
        }

        /// <summary>
        /// Sends the typed InputUVL using the command chosen by UVP. Unlike UVPExecute, it disables
        /// no control while waiting for the reply.
        /// </summary>
        protected override void SetUVLExecute(object a)
        {
            if (!UVP)
            {
                Programming.SetVOLTagePROTectionLOWLEVel(
                    InputUVL,
                    GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWLEVelAccepted));
            }
            else
            {
                Programming.SetVOLTagePROTectionLOWSTATe(
                    InputUVL,
                    GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWLEVelAccepted));
            }
        }
        /// <summary>
        /// Sends the same level and state query pair as the UVP handler, but does not touch
        /// UVPEnable.
        /// </summary>
        protected override void IsSetVOLTagePROTectionLOWLEVelAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage message = Answer as ReceivedSetMessage;
                if (message != null)
                {
                    if (message.IsCommandAccepted())
                    {
                        Programming.QueryVOLTagePROTectionLOWLEVel(GetNonInteractiveMsgOptin(UpdateUVL));
                        Programming.QueryVOLTagePROTectionLOWSTATe(GetNonInteractiveMsgOptin(UpdateUVP));
                    }
                }
            }
        }

        public ICommand POSSOPCommand
        {
            get
            {
                if (pOSSOPCommand == null)
                {
                    pOSSOPCommand = new RelayCommand(POSSOPChangedExecute);
                }

                return pOSSOPCommand;
            }
        }
        /// <summary>
        /// Sends "1" to select positive polarity. The reply goes to IsSetSOPAccepted.
        /// </summary>
        void POSSOPChangedExecute(object a)
        {
            Programming.SetSOP("1", GetNonInteractiveMsgOptin(IsSetSOPAccepted));
        }
        public ICommand NEGSOPCommand
        {
            get
            {
                if (nEGSOPCommand == null)
                {
                    nEGSOPCommand = new RelayCommand(NEGSOPChangedExecute);
                }

                return nEGSOPCommand;
            }
        }

        /// <summary>
        /// Sends "0" to select negative polarity, with the same reply handling as the positive
        /// case.
        /// </summary>
        void NEGSOPChangedExecute(object a)
        {
            Programming.SetSOP("0", GetNonInteractiveMsgOptin(IsSetSOPAccepted));
        }
        /// <summary>
        /// On acceptance, the polarity is queried so that the flags follow the device rather than
        /// the click. SOPEnable is set true on every path.
        /// </summary>
        private void IsSetSOPAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage message = Answer as ReceivedSetMessage;
                if (message != null)
                {
                    if (message.IsCommandAccepted())
                    {
                        Programming.QuerySOP(GetNonInteractiveMsgOptin(UpdateSOPState));
                    }
                }
            }
            SOPEnable = true;
        }
        /// <summary>
        /// The answer is compared without regard to case. Any other text changes nothing. Each
        /// branch clears the other flag.
        /// </summary>
        private void UpdateSOPState(IReceivedMessage Answer)
        {
            ReceivedQueryMessage message = Answer as ReceivedQueryMessage;
            if (message != null)
            {
                var value = message.GetAnswer();
                if (!string.IsNullOrEmpty(value))
                {
                    // Lowering the reply lets "POS" or "Neg" match. A reply with extra characters,
                    // such as a trailing space, matches neither and leaves both flags as they
                    // were.
                    value = value.ToLower();
                    if (value == NegativePrefix || value == NegativePrefix)
                    {
                        NEGSOP = true;
                        POSSOP = false;
                    }
                    else if (value == PositivePrefix || value == PositivePrefix)
                    {
                        POSSOP = true;
                        NEGSOP = false;
                    }
                }
            }
        }


        /// <summary>
        /// Any numeric answer to the state query is copied into ProgUVL and sets UVP true. A
        /// non-numeric answer changes nothing.
        /// </summary>
        protected override void UpdateUVP(IReceivedMessage Answer)
        {
            ReceivedQueryMessage message = Answer as ReceivedQueryMessage;
            if (message != null)
            {
                var value = message.GetAnswer();
                double doubleValue;
                if (double.TryParse(value, out doubleValue))
                {
                    ProgUVL = value;
                    UVP = true;
                }
            }
        }

        /// <summary>
        /// Same parsing as UpdateUVP, but sets UVP false. Which of the two runs last decides the
        /// flag.
        /// </summary>
        private void UpdateUVL(IReceivedMessage Answer)
        {
            ReceivedQueryMessage message = Answer as ReceivedQueryMessage;
            if (message != null)
            {
                var value = message.GetAnswer();
                double doubleValue;
                if (double.TryParse(value, out doubleValue))
                {
                    ProgUVL = value;
                    UVP = false;
                }
            }
        }
        /// <summary>
        /// Reuses the foldback parser, so one answer updates both ProgFoldbackDelay and
        /// ProgUVLDelay.
        /// </summary>
        protected override void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            UpdateProgFoldbackDelay(Answer);
        }
        /// <summary>
        /// Divides by the scale and formats with the current culture. For example, a reply of 255
        /// shows as 25.5 in both Prog delays, and a non-numeric reply leaves both unchanged.
        /// </summary>
        protected override void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            ReceivedQueryMessage message = Answer as ReceivedQueryMessage;
            if (message != null)
            {
                var value = message.GetAnswer();
                double doubleValue;
                if (double.TryParse(value, out doubleValue))
                {
                    ProgFoldbackDelay = (doubleValue / ConverFromGENToSCPIScale).ToString();
                    ProgUVLDelay = (doubleValue / ConverFromGENToSCPIScale).ToString();
                }
            }
        }
        /// <summary>
        /// Reads the status reply as hex, so "1A" becomes 26 before it is handed to the base's
        /// UpdateFaults. Eight hex digits with the top bit set parse to a negative int.
        /// </summary>
        private void UpdateFaultRegister(IReceivedMessage Answer)
        {
            ReceivedQueryMessage message = Answer as ReceivedQueryMessage;
            if (message != null)
            {   //The value on the device returns in hex, so must convert it
                var value = message.GetAnswer();
                if (value != null)
                {
                    // A reply that is not hex is ignored here. The int.TryParse that follows cannot
                    // fail.
                    int hexValue;
                    // A prefix such as "0x" is not accepted by this hex parse, so such a reply is
                    // ignored.
                    if (!int.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out hexValue))
                        return;
                    value = hexValue.ToString();
                    int intValue;
                    if (int.TryParse(value, out intValue))
                    {
                        UpdateFaults(intValue);
                    }
                }
            }
        }
        /// <summary>
        /// The shut-off polarity panel is shown, but its controls stay disabled until
        /// InitialzeOnceWhenConnected enables them.
        /// </summary>
        private void InitialAnalogProgramming()
        {
            ShutOffPolarityVisibility = Visibility.Visible;
            SOPEnable = false;
        }

        /// <summary>
        /// The base setup, including the delay inputs, runs before this class's own defaults.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();
            InitialAnalogProgramming();
        }

        /// <summary>
        /// Runs the base connection setup, then enables the polarity controls.
        /// </summary>
        protected override void InitialzeOnceWhenConnected()
        {
            base.InitialzeOnceWhenConnected();
            SOPEnable = true;
        }
        #region TimersCallback
        /// <summary>
        /// Each tab callback builds a new list on every call, so each message carries a newly
        /// wrapped callback.
        /// </summary>
        protected override IEnumerable<ISendMessage> FirstTabTimerCallback()
        {
            return ControlCommands();
        }
        protected override IEnumerable<ISendMessage> SecondTabTimerCallback()
        {
            return ProtectionCommands();
        }
        protected override IEnumerable<ISendMessage> ThirdTabTimerCallback()
        {
            return AnalogProgrammingCommands();
        }
        /// <summary>
        /// Control tab: the hex fault register first, then measured and programmed voltage and
        /// current, output mode and output state.
        /// </summary>
        private IEnumerable<ISendMessage> ControlCommands()
        {
            return new List<ISendMessage>
            {
                Programming.GetQuerySTATusQUEStionableCONDitionMessage(GetNonInteractiveMsgOptin(UpdateFaultRegister)),
                Programming.GetQueryMEASureVOLTageMessage(GetNonInteractiveMsgOptin(UpdateMeasuredVoltage)),
                Programming.GetQueryMEASureCURRentMessage(GetNonInteractiveMsgOptin(UpdateMeasuredCurrent)),
                Programming.GetQueryVOLTageMessage(GetNonInteractiveMsgOptin(UpdateProgVoltage)),
                Programming.GetQueryCURRentMessage(GetNonInteractiveMsgOptin(UpdateProgCurrent)),
                Programming.GetQueryOUTPutMODEMessage(GetNonInteractiveMsgOptin(UpdateOutputMode)),
                Programming.GetQueryOUTPutMessage(GetNonInteractiveMsgOptin(UpdateOutputState))
            };
        }
        /// <summary>
        /// Protection tab: the level and state answers both write ProgUVL and UVP. The
        /// foldback-delay answer also sets ProgUVLDelay through UpdateProgFoldbackDelay.
        /// </summary>
        private IEnumerable<ISendMessage> ProtectionCommands()
        {
            return new List<ISendMessage>
            {
                Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(GetNonInteractiveMsgOptin(UpdateUVL)),
                Programming.GetQueryVOLTagePROTectionLOWSTATeMessage(GetNonInteractiveMsgOptin(UpdateUVP)),
                Programming.GetQueryOUTPutPROTectionFOLDbackDELayMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay)),
                Programming.GetQueryOUTPutPROTectionFOLDbackMessage(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode)),
                Programming.GetQueryVOLTagePROTectionLEVelMessage(GetNonInteractiveMsgOptin(UpdateProgOVP))
            };
        }
        /// <summary>
        /// Analog-programming tab: relays 1 and 2, operation status, shut-off polarity and ILC
        /// state. The SOP answer refreshes POSSOP and NEGSOP on each poll.
        /// </summary>
        private IEnumerable<ISendMessage> AnalogProgrammingCommands()
        {
            return new List<ISendMessage>
            {
                Programming.GetQueryOUTPutRELay1Message(GetNonInteractiveMsgOptin(UpdateRelay1State)),
                Programming.GetQueryOUTPutRELay2Message(GetNonInteractiveMsgOptin(UpdateRelay2State)),
                Programming.GetQuerySTATusOPERationCONDitionMessage(GetNonInteractiveMsgOptin(UpdateLOCStatus)),
                Programming.GetQuerySOPMessage(GetNonInteractiveMsgOptin(UpdateSOPState)),
                Programming.GetQueryOUTPutILCMessage(GetNonInteractiveMsgOptin(UpdateILCState))
            };
        }
        #endregion
        #endregion
    }
}
