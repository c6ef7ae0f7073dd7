/*
 * GenesysPlus analog programming for the GEN protocol. On each timer tick it sends seven separate
 * non-interactive queries, and each answer goes to its own Update method. The six mode commands
 * send a set with the numeric mode code. When the device accepts it, the mode is re-queried
 * interactively so the flags follow the device; when it rejects it, the user sees an error
 * message.
 */
namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.GenesysPlus
{
    #region Using \ UsingStatic Directive
    using System.Windows.Input;
    using FenleVik.WindowsHelpers;
    using VirtualControlPanel.DeviceAccess;
    using VirtualControlPanel.UserMessages;
    using VirtualControlPanel.DeviceAccess.PublicMessages;
    using VirtualControlPanel.GUI.ViewModels.Base;
    using VirtualControlPanel.Products.Interfaces;
    #endregion

    internal class GenesysPlusGENAnalogProgramingViewModel : BaseGenesysPlusAnalogProgramingViewModel
    {
        #region Constructors
        public GenesysPlusGENAnalogProgramingViewModel()
        {
            // Assigning OnTimerElapsed hooks this class's polling into the base timer.
            OnTimerElapsed = TimerFunction;
        }
        #endregion

        #region Timer Call Back
        /// <summary>
        /// Each query carries its own callback, so unlike the SCPI variant no answer relies on its
        /// position in a chained reply.
        /// </summary>
        private void TimerFunction(object a)
        {
            Programming.QuerySYSTemRANGe(GetNonInteractiveMsgOptin(UpdateProgramingRange));
            Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(UpdateVoltageExternalMode));
            Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(UpdateCurrentExternalMode));
            Programming.QueryOUTPutRELay1(GetNonInteractiveMsgOptin(UpdateRelay1State));
            Programming.QueryOUTPutRELay2(GetNonInteractiveMsgOptin(UpdateRelay2State));
            Programming.QuerySTATusOPERationCONDition(GetNonInteractiveMsgOptin(UpdateLOCStatus));
            Programming.QueryOUTPutILC(GetNonInteractiveMsgOptin(UpdateILCState));
        }

        #endregion

        #region Write Functions
        /// <summary>
        /// An accepted set leads to a re-query that refreshes the voltage mode flags. A rejected
        /// set shows AnalogFnctionFailed. A null answer, or one that is not a set message, does
        /// nothing.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage SetMessage = Answer as ReceivedSetMessage;
                if (SetMessage != null)
                {
                    if (SetMessage.IsCommandAccepted())
                    {
                        Programming.QueryVOLTageEXTernalMODE(GetInteractiveMsgOptin(UpdateVoltageExternalMode));
                    }
                    else
                    {
                        NotifyErrorMessage(UserDialogMessages.AnalogFnctionFailed);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the voltage handler, but it re-queries the current external mode.
        /// </summary>
        private void IsSetCURRentEXTernalMODEAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                ReceivedSetMessage SetMessage = Answer as ReceivedSetMessage;
                if (SetMessage != null)
                {
                    if (SetMessage.IsCommandAccepted())
                    {
                        Programming.QueryCURRentEXTernalMODE(GetInteractiveMsgOptin(UpdateCurrentExternalMode));
                    }
                    else
                    {
                        NotifyErrorMessage(UserDialogMessages.AnalogFnctionFailed);
                    }
                }
            }
        }

        /// <summary>
        /// The mode commands are created on first access and then cached for this instance.
        /// </summary>
        private ICommand voltageDIGExternalModeChangedCommand;

        public override ICommand VoltageDIGExternalModeChangedCommand
        {
            get { return voltageDIGExternalModeChangedCommand ?? (voltageDIGExternalModeChangedCommand = new RelayCommand(VoltageDIGExternalModeChangedExecute)); }
        }

        /// <summary>
        /// Sends "0". If accepted, the re-query answer "0" or "dig" sets VoltageDIGExternalMode.
        /// </summary>
        private void VoltageDIGExternalModeChangedExecute(object a) => Programming.SetVOLTageEXTernalMODE(DIGVoltageExternalModeByInt, GetInteractiveMsgOptin(IsSetVOLTageEXTernalMODEAccepted));

        private ICommand voltageVOLExternalModeChangedCommand;

        public override ICommand VoltageVOLExternalModeChangedCommand
        {
            get { return voltageVOLExternalModeChangedCommand ?? (voltageVOLExternalModeChangedCommand = new RelayCommand(VoltageVOLExternalModeChangedExecute)); }
        }

        /// <summary>
        /// Sends "1". A confirmed "1" or "vol" sets VoltageVOLExternalMode.
        /// </summary>
        private void VoltageVOLExternalModeChangedExecute(object a) => Programming.SetVOLTageEXTernalMODE(VOLVoltageExternalModeByInt, GetInteractiveMsgOptin(IsSetVOLTageEXTernalMODEAccepted));

        private ICommand voltageRESExternalModeChangedCommand;

        public override ICommand VoltageRESExternalModeChangedCommand
        {
            get { return voltageRESExternalModeChangedCommand ?? (voltageRESExternalModeChangedCommand = new RelayCommand(VoltageRESExternalModeChangedExecute)); }
        }

        /// <summary>
        /// Sends "2". A confirmed "2" or "res" sets VoltageRESExternalMode.
        /// </summary>
        private void VoltageRESExternalModeChangedExecute(object a) => Programming.SetVOLTageEXTernalMODE(RESVoltageExternalModeByInt, GetInteractiveMsgOptin(IsSetVOLTageEXTernalMODEAccepted));

        private ICommand currentDIGExternalModeChangedCommand;

        public override ICommand CurrentDIGExternalModeChangedCommand
        {
            get { return currentDIGExternalModeChangedCommand ?? (currentDIGExternalModeChangedCommand = new RelayCommand(CurrentDIGExternalModeChangedExecute)); }
        }

        /// <summary>
        /// The current-mode commands mirror the voltage ones but go through SetCURRentEXTernalMODE
        /// and its own acceptance callback.
        /// </summary>
        private void CurrentDIGExternalModeChangedExecute(object a) => Programming.SetCURRentEXTernalMODE(DIGCurrentExternalModeByInt, GetInteractiveMsgOptin(IsSetCURRentEXTernalMODEAccepted));

        private ICommand currentVOLExternalModeChangedCommand;

        public override ICommand CurrentVOLExternalModeChangedCommand
        {
            get { return currentVOLExternalModeChangedCommand ?? (currentVOLExternalModeChangedCommand = new RelayCommand(CurrentVOLExternalModeChangedExecute)); }
        }

        private void CurrentVOLExternalModeChangedExecute(object a) => Programming.SetCURRentEXTernalMODE(VOLCurrentExternalModeByInt, GetInteractiveMsgOptin(IsSetCURRentEXTernalMODEAccepted));

        private ICommand currentRESExternalModeChangedCommand;

        public override ICommand CurrentRESExternalModeChangedCommand
        {
            get { return currentRESExternalModeChangedCommand ?? (currentRESExternalModeChangedCommand = new RelayCommand(CurrentRESExternalModeChangedExecute)); }
        }

        private void CurrentRESExternalModeChangedExecute(object a) => Programming.SetCURRentEXTernalMODE(RESCurrentExternalModeByInt, GetInteractiveMsgOptin(IsSetCURRentEXTernalMODEAccepted));
        #endregion
    }
}
