/*
 * Base view model for a device's "Miscellaneous" tab: it exposes bindable flags and commands for
 * device reset, power-on autostart, control source (local, remote, local lockout), and saving or
 * recalling settings. Each command disables its own control and sends a Set through Programming
 * with a callback. The callback checks whether the device accepted the command, queries the new
 * state so the flags show what the device reports, and re-enables the control.
 * HasAllQueriesReceived is shared with subclasses, which use it to gate periodic polling.
 * InitializeViewModel runs the base initialization first and then InitialClass(true).
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using VirtualControlPanel.UserMessages;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous
{
    internal abstract class BaseMiscellaneousViewModel : BaseDCViewModel
    {
        private const string Name = "Miscellaneous";

        /// <summary>
        /// These text codes are the only ones sent with SetSYSTemREMote; UpdateControlMode
        /// lowercases the reply before comparing, so a reply of "LOC" or "loc" both match.
        /// </summary>
        private const string LocalModeParameterTxt = "loc";
        private const string RemoteModeParameterTxt = "rem";
        private const string LocalLockoutModeParameterTxt = "llo";

        /// <summary>
        /// Numeric forms of the same three modes, used only to recognize replies and never sent:
        /// "0" is local, "1" remote and "2" local lockout.
        /// </summary>
        private const string LocalModeParameterNum = "0";
        private const string RemoteModeParameterNum = "1";
        private const string LocalLockoutModeParameterNum = "2";

        /// <summary>
        /// Class constructor.
        /// </summary>
        public BaseMiscellaneousViewModel() : base()
        {
            TabName = Name;
        }

        #region Variables
        private bool saveEnabled;               //Store the Save button activation status 
        private bool restoreEnabled;            //Store the Restore button activation status 
        private bool autoStart;                 //Store the Autostart button status 
        private bool autoStartEnable;           //Store the Autostart enable status 
        private bool controlLocalLockoutMode;   //Store the Control Local_lockout button enable status 
        private bool controlLocalMode;          //Store the Control Local button enable status 
        private bool controlRemoteMode;         //Store the Control Remote button enable status 
        private bool controlModeEnabled;        //Store the Control Mode panel enable status 
        /// <summary>
        /// Set to true by InitialClass and by UpdateControlMode for every reply it handles, so a
        /// subclass can clear it before polling and wait for the control-mode reply before polling
        /// again; UpdateAutoMode does not touch it.
        /// </summary>
        protected bool HasAllQueriesReceived;

        #endregion

        #region Properties

        /// <summary>
        /// Every property setter in this region raises OnPropertyChanged on each assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool SaveEnabled
        {
            get { return saveEnabled; }
            set
            {
                saveEnabled = value;
                OnPropertyChanged(nameof(SaveEnabled));
            }
        }
        public bool RestoreEnabled
        {
            get { return restoreEnabled; }
            set
            {
                restoreEnabled = value;
                OnPropertyChanged(nameof(RestoreEnabled));
            }
        }
        public bool AutoStart
        {
            get { return autoStart; }
            set
            {
                autoStart = value;
                OnPropertyChanged(nameof(AutoStart));
            }
        }
        public bool AutoStartEnable
        {
            get { return autoStartEnable; }
            set
            {
                autoStartEnable = value;
                OnPropertyChanged(nameof(AutoStartEnable));
            }
        }
        public bool ControlLocalLockoutMode
        {
            get { return controlLocalLockoutMode; }
            set
            {
                controlLocalLockoutMode = value;
                OnPropertyChanged(nameof(ControlLocalLockoutMode));
            }
        }
        public bool ControlLocalMode
        {
            get { return controlLocalMode; }
            set
            {
                controlLocalMode = value;
                OnPropertyChanged(nameof(ControlLocalMode));
            }
        }
        public bool ControlRemoteMode
        {
            get { return controlRemoteMode; }
            set
            {
                controlRemoteMode = value;
                OnPropertyChanged(nameof(ControlRemoteMode));
            }
        }
        public bool ControlModeEnabled
        {
            get { return controlModeEnabled; }
            set
            {
                controlModeEnabled = value;
                OnPropertyChanged(nameof(ControlModeEnabled));
            }
        }
        #endregion

        #region ResetDevice

        private ICommand resetDeviceCommand;
        public ICommand ResetDeviceCommand
        {
            get
            {
                // The command is created on the first read and the same instance is returned
                // afterwards; the other commands below follow the same pattern.
                return resetDeviceCommand ??= new RelayCommand(ResetDeviceExecute);
            }
        }

        /// <summary>
        /// The reset is sent only if the user answers yes; no reply callback is passed, so nothing
        /// here reacts to the device's answer.
        /// </summary>
        private async void ResetDeviceExecute(object _)
        {
            if (await NotifyDialogMessageYesNo(UserWarnings.UserRequestResetTitle, UserWarnings.UserRequestGeneralReset))
                Programming.SetRST(GetInteractiveMsgOptin(null));
        }

        #endregion

        #region AutoStart
        private ICommand autoStartCommand;
        public ICommand AutoStartCommand
        {
            get
            {
                return autoStartCommand ??= new RelayCommand(OnAutoStartExecute);
            }
        }

        /// <summary>
        /// The current AutoStart value selects the direction: false sends On, true sends Off. The
        /// button is then disabled until IsSetOutputPONAccepted runs.
        /// </summary>
        private void OnAutoStartExecute(object a)
        {
            // It means the PON is not activated and we need to activate
            if (!AutoStart)
            {
                Programming.SetOUTPutPON(On, GetInteractiveMsgOptin(IsSetOutputPONAccepted));
            }
            // It means the PON is activated and we need to deactivate
            else
            {
                Programming.SetOUTPutPON(Off, GetInteractiveMsgOptin(IsSetOutputPONAccepted));
            }
            AutoStartEnable = false;
        }

        /// <summary>
        /// On acceptance, the PON state is queried again, so UpdateAutoMode sets AutoStart from the
        /// device's reply instead of assuming the toggle worked. The button is re-enabled whether
        /// the answer was accepted, rejected or of another message type.
        /// </summary>
        private void IsSetOutputPONAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage ReceivedAnswer)
            {
                if (ReceivedAnswer.IsCommandAccepted())
                {
                    Programming.QueryOUTPutPON(GetInteractiveMsgOptin(UpdateAutoMode));
                }
            }
            AutoStartEnable = true;
        }
        #endregion

        #region ControlAction
        private ICommand controlSourceLocalChangedCommand;
        public ICommand ControlSourceLocalChangedCommand
        {
            get
            {
                return controlSourceLocalChangedCommand ??= new RelayCommand(ControlSourceLocalChangedExecute);
            }
        }

        /// <summary>
        /// The control mode panel stays disabled until IsSetSYSTemREMoteAccepted runs, which blocks
        /// a second mode change while this one is pending; the two handlers below work the same
        /// way.
        /// </summary>
        private void ControlSourceLocalChangedExecute(object _)
        {
            ControlModeEnabled = false;
            Programming.SetSYSTemREMote(LocalModeParameterTxt, GetInteractiveMsgOptin(IsSetSYSTemREMoteAccepted));
        }

        private ICommand controlSourceLocalLockoutChangedCommand;
        public ICommand ControlSourceLocalLockoutChangedCommand
        {
            get
            {
                return controlSourceLocalLockoutChangedCommand ??= new RelayCommand(ControlSourceLocalLockoutChangedExecute);
            }
        }

        private void ControlSourceLocalLockoutChangedExecute(object _)
        {
            ControlModeEnabled = false;
            Programming.SetSYSTemREMote(LocalLockoutModeParameterTxt, GetInteractiveMsgOptin(IsSetSYSTemREMoteAccepted));
        }

        private ICommand controlSourceRemoteChangedCommand;
        public ICommand ControlSourceRemoteChangedCommand
        {
            get
            {
                return controlSourceRemoteChangedCommand ??= new RelayCommand(ControlSourceRemoteChangedExecute);
            }
        }

        private void ControlSourceRemoteChangedExecute(object _)
        {
            ControlModeEnabled = false;
            Programming.SetSYSTemREMote(RemoteModeParameterTxt, GetInteractiveMsgOptin(IsSetSYSTemREMoteAccepted));
        }

        /// <summary>
        /// Set system remote GUI callback.
        /// </summary>
        /// <param name="Answer">Received answer.</param>
        private void IsSetSYSTemREMoteAccepted(IReceivedMessage Answer)
        {
            // Only an accepted Set leads to a fresh query; a rejected one leaves the three mode
            // flags as they were, but the panel is re-enabled either way.
            if (Answer is ReceivedSetMessage msg && msg.IsCommandAccepted())
            {
                Programming.QuerySYSTemREMote(GetInteractiveMsgOptin(UpdateControlMode));
            }
            ControlModeEnabled = true;
        }

        /// <summary>
        /// This function updates the control mode
        /// </summary>
        /// <param name="Answer">The device answer</param>
        protected void UpdateControlMode(IReceivedMessage Answer)
        {
            // Only the matching flag is set to true, and the other two are cleared. If
            // a reply is null, empty or unknown, the flags keep their current values.
            if (Answer is ReceivedQueryMessage ReceivedAnswer)
            {
                // For example, a reply of "REM" becomes "rem", which makes ControlRemoteMode true
                // and clears the other two flags.
                var value = ReceivedAnswer.GetAnswer()?.ToLower();
                if (value == LocalModeParameterTxt || value == LocalModeParameterNum)
                {
                    ControlRemoteMode = false;
                    ControlLocalLockoutMode = false;
                    ControlLocalMode = true;
                }
                else if (value == RemoteModeParameterTxt || value == RemoteModeParameterNum)
                {
                    ControlLocalMode = false;
                    ControlLocalLockoutMode = false;
                    ControlRemoteMode = true;
                }
                else if (value == LocalLockoutModeParameterTxt || value == LocalLockoutModeParameterNum)
                {
                    ControlLocalMode = false;
                    ControlRemoteMode = false;
                    ControlLocalLockoutMode = true;
                }
            }

            // Reached for any answer, including one of another message type, so the next poll is
            // released even when nothing was parsed.
            HasAllQueriesReceived = true;
        }

        /// <summary>
        /// This function updates the status of the PON
        /// </summary>
        /// <param name="Answer">The device answer</param>
        protected void UpdateAutoMode(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ReceivedAnswer)
            {
                var value = ReceivedAnswer.GetAnswer()?.ToLower();
                // The reply is lowercased before it is compared with On, Off, "0" and "1". A null
                // reply or any other value leaves AutoStart unchanged.
                if (value == Off || value == "0")
                {
                    AutoStart = false;
                }
                else if (value == On || value == "1")
                {
                    AutoStart = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when the user confirms both dialog texts with yes.
        /// </summary>
        protected async Task<bool> HasUserConfirmFactoryReset() => 
                (await NotifyDialogMessageYesNo(UserDialogMessages.NotifyUserBeforeFactoryReset, 
                 UserDialogMessages.AskFactoryResetContinue));
        #endregion

        /// <summary>
        /// Init class variables.
        /// </summary>
        /// <param name="ConnectionState">Device connection status.</param>
        protected virtual void InitialClass(bool ConnectionState)
        {
            // Starts as true so the first poll can go out. Enable flags follow ConnectionState,
            // and all mode flags are cleared, so no control source is shown until a query reply
            // arrives.
            HasAllQueriesReceived = true;

            RestoreEnabled = ConnectionState;
            SaveEnabled = ConnectionState;
            AutoStartEnable = ConnectionState;
            ControlModeEnabled = ConnectionState;

            AutoStart = false;
            AutoStartEnable = ConnectionState;
            ControlModeEnabled = ConnectionState;
            ControlRemoteMode = false;
            ControlLocalMode = false;
            ControlLocalLockoutMode = false;
        }

        #region Save and Restore
        /// <summary>
        /// The user sees a success or failure message only for a Set reply; SaveEnabled is restored
        /// for any answer.
        /// </summary>
        private void IsSetSAVAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage msg)
            {
                var msgToShow =
                    msg.IsCommandAccepted()
                    ? UserDialogMessages.SaveSucceededMessage
                    : UserDialogMessages.SaveFailedMessage;

                NotifyMessage(UserDialogMessages.SaveTitle, msgToShow);
            }
            SaveEnabled = true;
        }

        /// <summary>
        /// Mirrors IsSetSAVAccepted for recall, with restore texts and RestoreEnabled.
        /// </summary>
        private void IsSetRCLAccepted(IReceivedMessage Answer)
        {
            if (Answer is ReceivedSetMessage msg)
            {
                var msgToShow =
                    msg.IsCommandAccepted()
                    ? UserDialogMessages.RestoreSucceededMessage
                    : UserDialogMessages.RestoreFailedMessage;

                NotifyMessage(UserDialogMessages.RestoreTitle, msgToShow);

            }
            RestoreEnabled = true;
        }

        protected async void SendSaveCommand(string CellNumber)
        {
            // The save is sent only when the device error queue is empty after clearing, so the
            // reply is not mixed up with an older error. If it is not empty, no command is sent
            // and SaveEnabled is set back to true.
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                // Null and "" both take the else branch and send SetSAV with no cell number, for
                // example when the caller has no numbered cell.
                if (!String.IsNullOrEmpty(CellNumber))
                {
                    Programming.SetSAV(CellNumber, GetInteractiveMsgOptin(IsSetSAVAccepted));
                }
                else
                {
                    Programming.SetSAV(null, GetInteractiveMsgOptin(IsSetSAVAccepted));
                }
            }
            else
            {
                SaveEnabled = true;
            }
        }

        protected async void SendRestoreCommand(string CellNumber)
        {
            // Same rule as saving: if the error queue is not empty, no recall is sent and
            // RestoreEnabled is set back to true.
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                // Null or empty cell numbers are sent as null, the same as in SendSaveCommand.
                if (!String.IsNullOrEmpty(CellNumber))
                {
                    Programming.SetRCL(CellNumber, GetInteractiveMsgOptin(IsSetRCLAccepted));
                }
                else
                {
                    Programming.SetRCL(null, GetInteractiveMsgOptin(IsSetRCLAccepted));
                }
            }
            else
            {
                RestoreEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Init this view model
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // Runs after the base initialization and treats the device as connected, which enables
            // every control.
            InitialClass(true);
        }

    }
}
