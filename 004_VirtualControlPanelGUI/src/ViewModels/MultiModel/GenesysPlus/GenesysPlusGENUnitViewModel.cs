/*
 * Backs a device panel view: it turns typed values and mode choices into set commands, reads the
 * device's answers back to refresh the shown values, and supplies the query lists polled for three
 * tabs. Each set is sent with a callback. When the device accepts the set, the callback sends the
 * matching query, and that query's reply lands in an Update method. Foldback delay is multiplied
 * by ten on the way out and divided by ten on the way back. The questionable-condition reply is
 * parsed as hex and handed to UpdateFaults, and InitialClass makes the fault register panel
 * visible after base setup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.GenesysPlus
{
    /// <summary>
    /// Overrides commands, update handlers and tab poll lists of the base unit view model;
    /// Programming, the register index and message pairs, and the Update methods not declared here
    /// are inherited.
    /// </summary>
    internal class GenesysPlusGENUnitViewModel : BaseGenesysPlusUnitViewModel
    {
        #region 2 . Constructors

        /// <summary>
        /// This constructor should be used in cases that Device Properties should be fetched from device's address.
        /// </summary>                               
        public GenesysPlusGENUnitViewModel(IDevicePropModel DevicePropertiesExtended) : base(DevicePropertiesExtended)
        {
        }

        #endregion

        #region 4 . Fields

        //Foldback delay = GEN * 10
        private const int ConverFromGENToSCPIScale = 10;

        #endregion

        #region 5 . Properties

        #region 5 . 1 . Fault and Warning Messages
        
        /// <summary>
        /// Cache behind Faults: it is built on the first read and the same list is returned on
        /// every later read.
        /// </summary>
        private IEnumerable<Tuple<int, string>> faults;
        protected override IEnumerable<Tuple<int, string>> Faults
        {
            get
            {
                if (faults == null)
                {
                    // Eight pairs, each joining a register index to its message, in the fixed
                    // order AC, OTP, FLD, OVP, SO, ILC, UVP, POFF; readers of Faults see them in
                    // this order.
                    faults = new List<Tuple<int, string>>
                    {
                        new Tuple<int, string>(ACIndexRegister, ACMessageRegister),
                        new Tuple<int, string>(OTPIndexRegister, OTPMessageRegister),
                        new Tuple<int, string>(FLDIndexRegister, FLDMessageRegister),
                        new Tuple<int, string>(OVPIndexRegister, OVPMessageRegister),
                        new Tuple<int, string>(SOIndexRegister, SOMessageRegister),
                        new Tuple<int, string>(ILCIndexRegister, ILCMessageRegister),
                        new Tuple<int, string>(UVPIndexRegister, UVPMessageRegister),
                        new Tuple<int, string>(POFFIndexRegister, POFFMessageRegister),
                    };
                }

                return faults;
            }
        }

        private Visibility genesysPlusGENFaultRegisterVisibility;

        /// <summary>
        /// The setter raises the change notification on every assignment, even when the value is
        /// unchanged, so bound views are told each time.
        /// </summary>
        public Visibility GenesysPlusGENFaultRegisterVisibility
        {
            get => genesysPlusGENFaultRegisterVisibility;
            set
            {
                genesysPlusGENFaultRegisterVisibility = value;
                OnPropertyChanged(nameof(GenesysPlusGENFaultRegisterVisibility));
            }
        }
        #endregion
        #region 5 . 9 . Control Commands

        #region 5 . 9 . 3 . Protection Command

        private ICommand setFoldbackDelayCommand;

        /// <summary>
        /// The command is created on the first read and the same instance is returned afterwards,
        /// so every binding shares one command.
        /// </summary>
        public override ICommand SetFoldbackDelayCommand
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
        /// The typed delay is multiplied by ten and cast to int, which truncates: "2.57" gives 25.7
        /// and is sent as "25". Empty or unparsable input sends nothing. Parsing uses the current
        /// culture, so the decimal separator follows the user's settings.
        /// </summary>
        private void SetFoldbackDelayExecute(object a)
        {
            if (double.TryParse(InputFoldbackDelay, out double inputFoldbackDelayValue))
            {
                int AFKScale = (int)(inputFoldbackDelayValue * ConverFromGENToSCPIScale);
                Programming.SetOUTPutPROTectionFOLDbackDELay(AFKScale.ToString(),
                    GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }

        /// <summary>
        /// Only an accepted set reply leads to a read-back query, so the shown delay always comes
        /// from the device. A null reply, a reply that isn't a set message, or a rejected set is
        /// dropped without any user message, unlike the external mode handlers below.
        /// </summary>
        private void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null && Answer is ReceivedSetMessage res && res.IsCommandAccepted())
            {
                Programming.QueryOUTPutPROTectionFOLDbackDELay(
                    GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
            }
        }

        #endregion

        private ICommand voltageDIGExternalModeChangedCommand;

        /// <summary>
        /// The six external mode commands send a fixed mode code: "0" for DIG, "1" for VOL and "2"
        /// for RES. The three voltage commands share one acceptance handler and the three current
        /// commands share another.
        /// </summary>
        public override ICommand VoltageDIGExternalModeChangedCommand
        {
            get
            {
                if (voltageDIGExternalModeChangedCommand == null)
                {
                    voltageDIGExternalModeChangedCommand = new RelayCommand(VoltageDIGExternalModeChangedExecute);
                }

                return voltageDIGExternalModeChangedCommand;
            }
        }

        private void VoltageDIGExternalModeChangedExecute(object a)
        {
            Programming.SetVOLTageEXTernalMODE("0", GetNonInteractiveMsgOptin(IsSetVOLTageEXTernalMODEAccepted));
        }

        private ICommand voltageVOLExternalModeChangedCommand;

        public override ICommand VoltageVOLExternalModeChangedCommand
        {
            get
            {
                if (voltageVOLExternalModeChangedCommand == null)
                {
                    voltageVOLExternalModeChangedCommand = new RelayCommand(VoltageVOLExternalModeChangedExecute);
                }

                return voltageVOLExternalModeChangedCommand;
            }
        }

        private void VoltageVOLExternalModeChangedExecute(object a)
        {
            Programming.SetVOLTageEXTernalMODE("1", GetNonInteractiveMsgOptin(IsSetVOLTageEXTernalMODEAccepted));
        }

        private ICommand voltageRESExternalModeChangedCommand;

        public override ICommand VoltageRESExternalModeChangedCommand
        {
            get
            {
                if (voltageRESExternalModeChangedCommand == null)
                {
                    voltageRESExternalModeChangedCommand = new RelayCommand(VoltageRESExternalModeChangedExecute);
                }

                return voltageRESExternalModeChangedCommand;
            }
        }

        private void VoltageRESExternalModeChangedExecute(object a)
        {
            Programming.SetVOLTageEXTernalMODE("2", GetNonInteractiveMsgOptin(IsSetVOLTageEXTernalMODEAccepted));
        }

        private ICommand currentDIGExternalModeChangedCommand;

        public override ICommand CurrentDIGExternalModeChangedCommand
        {
            get
            {
                if (currentDIGExternalModeChangedCommand == null)
                {
                    currentDIGExternalModeChangedCommand = new RelayCommand(CurrentDIGExternalModeChangedExecute);
                }

                return currentDIGExternalModeChangedCommand;
            }
        }

        private void CurrentDIGExternalModeChangedExecute(object a)
        {
            Programming.SetCURRentEXTernalMODE("0", GetNonInteractiveMsgOptin(IsSetCURRentEXTernalMODEAccepted));
        }

        private ICommand currentVOLExternalModeChangedCommand;

        public override ICommand CurrentVOLExternalModeChangedCommand
        {
            get
            {
                if (currentVOLExternalModeChangedCommand == null)
                {
                    currentVOLExternalModeChangedCommand = new RelayCommand(CurrentVOLExternalModeChangedExecute);
                }

                return currentVOLExternalModeChangedCommand;
            }
        }

        private void CurrentVOLExternalModeChangedExecute(object a)
        {
            Programming.SetCURRentEXTernalMODE("1", GetNonInteractiveMsgOptin(IsSetCURRentEXTernalMODEAccepted));
        }

        private ICommand currentRESExternalModeChangedCommand;

        public override ICommand CurrentRESExternalModeChangedCommand
        {
            get
            {
                if (currentRESExternalModeChangedCommand == null)
                {
                    currentRESExternalModeChangedCommand = new RelayCommand(CurrentRESExternalModeChangedExecute);
                }

                return currentRESExternalModeChangedCommand;
            }
        }

        private void CurrentRESExternalModeChangedExecute(object a)
        {
            Programming.SetCURRentEXTernalMODE("2", GetNonInteractiveMsgOptin(IsSetCURRentEXTernalMODEAccepted));
        }

        /// <summary>
        /// An accepted voltage mode set triggers a query whose reply goes to
        /// UpdateVoltageExternalMode. A rejected set shows the analog function failure message. A
        /// null reply, or one that isn't a set message, is ignored.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage res)
                {
                    if (res.IsCommandAccepted())
                    {
                        Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(UpdateVoltageExternalMode));
                    }
                    else
                    {
                        NotifyErrorMessage(UserDialogMessages.AnalogFnctionFailed);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the voltage handler: accepted leads to a read-back into
        /// UpdateCurrentExternalMode, rejected shows the same failure message, and anything else is
        /// ignored.
        /// </summary>
        private void IsSetCURRentEXTernalMODEAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage res)
                {
                    if (res.IsCommandAccepted())
                    {
                        Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(UpdateCurrentExternalMode));
                    }
                    else
                    {
                        NotifyErrorMessage(UserDialogMessages.AnalogFnctionFailed);
                    }
                }
            }
        }

        #endregion
        #region 5 . 10 . Update Parameters

        /// <summary>
        /// Reverses the scaling used when sending: a reply of "25" parses to 25 and is shown as
        /// "2.5". Because the send truncated, a typed "2.57" comes back as "2.5". A reply that
        /// isn't a query message, or that doesn't parse, leaves ProgFoldbackDelay unchanged.
        /// </summary>
        protected override void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage res)
            {
                string EntryString = res.GetAnswer();
                if (double.TryParse(EntryString, out double EntryParsed))
                {
                    ProgFoldbackDelay = (EntryParsed / ConverFromGENToSCPIScale).ToString();
                }
            }
        }

        /// <summary>
        /// The reply is read as invariant-culture hex, so "1A" gives 26, and that integer goes to
        /// UpdateFaults. A null, non-hex or non-query reply changes nothing.
        /// </summary>
        private void UpdateFaultRegister(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage res)
            {
                string ansValue = res.GetAnswer();

                if (ansValue != null)
                {
                    if (int.TryParse(ansValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int regValue))
                    {
                        UpdateFaults(regValue);
                    }
                }
            }
        }

        #endregion
        #region 5 . 11 . Timer Commands

        /// <summary>
        /// The first tab polls the control queries, the second the protection queries and the third
        /// the analog programming queries. Every call builds a fresh list.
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

        #endregion
        #region 5 . 12 . Initial Methods

        /// <summary>
        /// Commands that their answer is not dependent to ON/OFF status of output
        /// </summary>
        private IEnumerable<ISendMessage> AnalogProgrammingCommands()
        {
            // Each message carries its own update callback, so the reply to each query is routed
            // to its matching Update method.
            return new List<ISendMessage>
            {
                Programming.GetQuerySYSTemRANGeMessage(
                    GetNonInteractiveMsgOptin(UpdateProgramingRange)),

                Programming.GetQueryVOLTageEXTernalMODEMessage(
                    GetNonInteractiveMsgOptin(UpdateVoltageExternalMode)),

                Programming.GetQueryCURRentEXTernalMODEMessage(
                    GetNonInteractiveMsgOptin(UpdateCurrentExternalMode)),

                Programming.GetQueryOUTPutRELay1Message(
                    GetNonInteractiveMsgOptin(UpdateRelay1State)),

                Programming.GetQueryOUTPutRELay2Message(
                    GetNonInteractiveMsgOptin(UpdateRelay2State)),

                Programming.GetQuerySTATusOPERationCONDitionMessage(
                    GetNonInteractiveMsgOptin(UpdateLOCStatus)),

                Programming.GetQueryOUTPutILCMessage(
                    GetNonInteractiveMsgOptin(UpdateILCState))
            };
        }

        /// <summary>
        /// Commands that their answer is dependent to ON/OFF status of output. So
        /// their timers should be stop when output is turned off.
        /// </summary>
        private IEnumerable<ISendMessage> ControlCommands()
        {
            // The first entry feeds the fault register update, so fault display is refreshed on
            // the same poll as measurements and output state.
            return new List<ISendMessage>
            {
                Programming.GetQuerySTATusQUEStionableCONDitionMessage(
                    GetNonInteractiveMsgOptin(UpdateFaultRegister)),

                Programming.GetQueryMEASureVOLTageMessage(
                    GetNonInteractiveMsgOptin(UpdateMeasuredVoltage)),

                Programming.GetQueryMEASureCURRentMessage(
                    GetNonInteractiveMsgOptin(UpdateMeasuredCurrent)),

                Programming.GetQueryVOLTageMessage(
                    GetNonInteractiveMsgOptin(UpdateProgVoltage)),

                Programming.GetQueryCURRentMessage(
                    GetNonInteractiveMsgOptin(UpdateProgCurrent)),

                Programming.GetQueryMEASurePOWerMessage(
                    GetNonInteractiveMsgOptin(UpdateMeasuredPower)),

                Programming.GetQueryOUTPutMODEMessage(
                    GetNonInteractiveMsgOptin(UpdateOutputMode)),

                Programming.GetQueryOUTPutMessage(
                    GetNonInteractiveMsgOptin(UpdateOutputState))
            };
        }

        /// <summary>
        /// Commands that their answer is dependent to ON/OFF status of output. So
        /// their timers should be stop when output is turned off.
        /// </summary>
        private IEnumerable<ISendMessage> ProtectionCommands()
        {
            // Its foldback delay reply goes to the override above, which divides by ten before
            // display.
            return new List<ISendMessage>
            {
                Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(
                    GetNonInteractiveMsgOptin(UpdateProgUVL)),

                Programming.GetQueryVOLTagePROTectionLOWSTATeMessage(
                    GetNonInteractiveMsgOptin(UpdateUVP)),

                Programming.GetQueryOUTPutPROTectionFOLDbackDELayMessage(
                    GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay)),

                //This enum is Fold Back Enumeration
                Programming.GetQueryOUTPutPROTectionFOLDbackMessage(
                    GetNonInteractiveMsgOptin(UpdateProgFoldbackMode)),

                Programming.GetQueryVOLTagePROTectionLEVelMessage(
                    GetNonInteractiveMsgOptin(UpdateProgOVP))
            };
        }

        private void InitialFaultRegister()
        {
            GenesysPlusGENFaultRegisterVisibility = Visibility.Visible;
        }

        #endregion

        #endregion

        #region 6 . Protected Methods

        #region 6 . 5 . Initial Methods

        /// <summary>
        /// Base initialization runs first; the fault register panel is then set Visible, so it ends
        /// InitialClass visible whatever the base set.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();
            InitialFaultRegister();
        }

        #endregion

        #endregion
    }
}
