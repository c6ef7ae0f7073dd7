/*
 * Backs a device panel view built on the full base view model. Typed UVL delay and foldback delay
 * values are multiplied by ten and truncated before sending, and the device's replies are divided
 * by ten before display. Three tab callbacks return query lists, and each query is paired with the
 * Update method that receives its reply. Compared with the GEN view model above, its lists also
 * poll ENA state and polarity, the external current limit, PSOK delay, UVL delay and programmed
 * power.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.GenesysPlus
{
    /// <summary>
    /// Set acceptance handlers and UpdateFaultRegister used here come from the base class; this
    /// class adds only the delay scaling and its own poll lists.
    /// </summary>
    internal class GenesysPlusRegistersUnitViewModel : FullBaseGenesysPlusUnitViewModel
    {
        #region 2 . Constructors

        /// <summary>
        /// This constructor should be used in cases that Device Properties should be fetched from device's address.
        /// </summary>                               
        public GenesysPlusRegistersUnitViewModel(IDevicePropModel DevicePropertiesExtended) : base(DevicePropertiesExtended)
        {
        }

        #endregion

        #region 4 . Fields

        //Foldback delay = GEN * 10
        private const int ConverFromGENToSCPIScale = 10;

        #endregion

        #region 5 . Properties

        #region 5 . 9 . Control Commands

        #region 5 . 9 . 5 . Delays Commands

        private ICommand setUVLDelayCommand;

        /// <summary>
        /// The command is built on the first read and reused afterwards, so bindings share one
        /// instance.
        /// </summary>
        public override ICommand SetUVLDelayCommand
        {
            get
            {
                if (setUVLDelayCommand == null)
                {
                    setUVLDelayCommand = new RelayCommand(SetUVLDelayExecute);
                }

                return setUVLDelayCommand;
            }
        }

        /// <summary>
        /// "1.26" becomes 12.6 and is sent as "12", because the int cast truncates. Empty or
        /// unparsable input, parsed in the current culture, sends nothing. What follows the reply
        /// is decided by the inherited acceptance handler.
        /// </summary>
        protected override void SetUVLDelayExecute(object a)
        {
            if (double.TryParse(InputUVLDelay, out double inputUVLDelayValue))
            {
                int AFKScale = (int)(inputUVLDelayValue * ConverFromGENToSCPIScale);
                Programming.SetVOLTagePROTectionLOWDELay(AFKScale.ToString(),
                    GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWDELayAccepted));
            }
        }

        private ICommand setFoldbackDelayCommand;

        /// <summary>
        /// The command is created lazily once, like the UVL delay command.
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
        /// Uses the same times-ten truncating conversion as the UVL delay, so "2.57" is sent as
        /// "25"; unparsable input sends nothing.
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

        #endregion

        #endregion

        #endregion

        #region 6 . Protected Methods

        #region 6 . 4 . Initial Timers

        /// <summary>
        /// The first tab polls control queries, the second protection queries and the third analog
        /// programming queries; a new list is built on each call.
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

        #region 6 . 5 . Initial Methods

        /// <summary>
        /// Commands that their answer is not dependent to ON/OFF status of output
        /// </summary>
        private IEnumerable<ISendMessage> AnalogProgrammingCommands()
        {
            // Each message carries its own update callback. ENA, ENA polarity, external current
            // limit and PSOK delay are polled here, in addition to the GEN view model's analog
            // queries.
            return new List<ISendMessage>
            {
                Programming.GetQuerySYSTemRANGeMessage(
                    GetNonInteractiveMsgOptin(UpdateProgramingRange)),

                Programming.GetQueryOUTPutRELay1Message(
                    GetNonInteractiveMsgOptin(UpdateRelay1State)),

                Programming.GetQueryOUTPutRELay2Message(
                    GetNonInteractiveMsgOptin(UpdateRelay2State)),

                Programming.GetQueryOUTPutENAMessage(
                    GetNonInteractiveMsgOptin(UpdateENAState)),

                Programming.GetQueryOUTPutENAPOLarityMessage(
                    GetNonInteractiveMsgOptin(UpdateENAPol)),

                Programming.GetQueryVOLTageEXTernalMODEMessage(
                    GetNonInteractiveMsgOptin(UpdateVoltageExternalMode)),

                Programming.GetQueryCURRentEXTernalMODEMessage(
                    GetNonInteractiveMsgOptin(UpdateCurrentExternalMode)),

                Programming.GetQueryCURRentEXTernalLIMitMessage(
                    GetNonInteractiveMsgOptin(UpdateCurrentExternalLimitState)),

                Programming.GetQuerySTATusOPERationCONDitionMessage(
                    GetNonInteractiveMsgOptin(UpdateLOCStatus)),

                Programming.GetQuerySYSTemPSOKDELayMessage(
                    GetNonInteractiveMsgOptin(UpdateProgPSOKDelay)),

                Programming.GetQueryOUTPutILCMessage(
                    GetNonInteractiveMsgOptin(UpdateILCState))
            };
        }

        /// <summary>
        /// Commands that their answer is dependent to ON/OFF status of output. So
        /// their timers should be stop when output is turned off.
        /// </summary>
        private IEnumerable<ISendMessage> ProtectionCommands()
        {
            // The UVL delay and foldback delay replies go to the overrides below, which divide by
            // ten before display.
            return new List<ISendMessage>
            {
                Programming.GetQueryVOLTagePROTectionLOWLEVelMessage(
                    GetNonInteractiveMsgOptin(UpdateProgUVL)),

                Programming.GetQueryVOLTagePROTectionLOWDELayMessage(
                    GetNonInteractiveMsgOptin(UpdateProgUVLDelay)),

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

        /// <summary>
        /// Commands that their answer is dependent to ON/OFF status of output. So
        /// their timers should be stop when output is turned off.
        /// </summary>
        private IEnumerable<ISendMessage> ControlCommands()
        {
            // Unlike the GEN control list, this list also queries programmed power, in addition to
            // the fault register and measurements.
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

                Programming.GetQueryPOWerMessage(
                    GetNonInteractiveMsgOptin(UpdateProgPower)),

                Programming.GetQueryMEASurePOWerMessage(
                    GetNonInteractiveMsgOptin(UpdateMeasuredPower)),

                Programming.GetQueryOUTPutMODEMessage(
                    GetNonInteractiveMsgOptin(UpdateOutputMode)),

                Programming.GetQueryOUTPutMessage(
                    GetNonInteractiveMsgOptin(UpdateOutputState)),
            };
        }

        #endregion

        #region 6 . 10 . Update Parameters

        /// <summary>
        /// Turns the device's reply back into display units: "12" becomes 1.2. Truncation on send
        /// means a typed "1.26" reads back as "1.2". A non-query or unparsable reply leaves
        /// ProgUVLDelay as it was.
        /// </summary>
        protected override void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage res)
            {
                string EntryString = res.GetAnswer();
                if (double.TryParse(EntryString, out double EntryParsed))
                {
                    ProgUVLDelay = (EntryParsed / ConverFromGENToSCPIScale).ToString();
                }
            }
        }

        /// <summary>
        /// Uses the same divide-by-ten read-back for foldback delay: "25" is shown as "2.5". A
        /// non-query or unparsable reply changes nothing.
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

        #endregion

        #endregion
    }
}
