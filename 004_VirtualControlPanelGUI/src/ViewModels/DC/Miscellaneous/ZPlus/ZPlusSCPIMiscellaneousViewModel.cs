/*
 * A Z+ SCPI panel that adds display on/off and flash toggles, a confirmed LAN reset and LAN ID LED
 * commands to the Z+ miscellaneous base. A toggle disables its button and sends the opposite of
 * the cached state. On an accepted reply it reads the real state back, and it re-enables the
 * button after any reply. The timer polls flash, display state, output power-on and remote state
 * once the previous batch is marked complete. InitialClass ties the display enabled flags to the
 * connection state and shows the LAN controls only on a LAN interface.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.GUI.ViewModels.DC.Base;
using System.Windows;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.UserMessages;
using Prism.Events;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.ZPlus
{
    internal class ZPlusSCPIMiscellaneousViewModel : BaseZPlusMiscellaneousViewModel
    {
        #region Attributes

        /// <summary>
        /// The enabled flags gate the display buttons while a request is pending. DisplyState and
        /// DisplyFlash hold the last state parsed from a device reply.
        /// </summary>
        private Boolean displyStateEnabled;
        private Boolean displyState;
        private Boolean displyTestEnabled;
        private Boolean displyTest;
        private Boolean displyFlashEnabled;
        private Boolean displyFlash;
        private Visibility displySettingVisibility;
        private Visibility lANResetVisibility;
        private Visibility lEDIDVisibility;

        #region Commands

        private ICommand displyStateCommand;
        private ICommand displyFlashCommand;
        private ICommand lANResetCommand;
        private ICommand lEDIDOnCommand;
        private ICommand lEDIDOffCommand;


        #endregion

        #endregion

        #region Constructors

        public ZPlusSCPIMiscellaneousViewModel() : base()
        {
            // Registers this panel's polling routine in the inherited timer callback slot.
            this.OnTimerElapsed = this.TimerFunction;
        }

        #endregion

        #region Properties

        public Boolean DisplyStateEnabled
        {
            get { return this.displyStateEnabled; }
            set {
                this.displyStateEnabled = value;
                // The name string must match the property name for bindings to update. The event
                // is raised even when the value doesn't change.
                this.OnPropertyChanged("DisplyStateEnabled");
            }
        }
        public Boolean DisplyState
        {
            get { return this.displyState; }
            set
            {
                this.displyState = value;
                this.OnPropertyChanged("DisplyState");
            }
        }
        public Boolean DisplyTestEnabled
        {
            get { return this.displyTestEnabled; }
            set
            {
                this.displyTestEnabled = value;
                this.OnPropertyChanged("DisplyTestEnabled");
            }
        }
        public Boolean DisplyTest
        {
            get { return this.displyTest; }
            set
            {
                this.displyTest = value;
                this.OnPropertyChanged("DisplyTest");
            }
        }
        public Boolean DisplyFlashEnabled
        {
            get { return this.displyFlashEnabled; }
            set
            {
                this.displyFlashEnabled = value;
                this.OnPropertyChanged("DisplyFlashEnabled");
            }
        }
        public Boolean DisplyFlash
        {
            get { return this.displyFlash; }
            set
            {
                this.displyFlash = value;
                this.OnPropertyChanged("DisplyFlash");
            }
        }
        public Visibility DisplySettingVisibility
        {
            get { return this.displySettingVisibility; }
            set
            {
                this.displySettingVisibility = value;
                this.OnPropertyChanged("DisplySettingVisibility");
            }
        }
        public Visibility LANResetVisibility
        {
            get { return this.lANResetVisibility; }
            set
            {
                this.lANResetVisibility = value;
                this.OnPropertyChanged("LANResetVisibility");
            }
        }
        public Visibility LEDIDVisibility
        {
            get { return this.lEDIDVisibility; }
            set
            {
                this.lEDIDVisibility = value;
                this.OnPropertyChanged("LEDIDVisibility");
            }
        }

        #region DisplyState

        public ICommand DisplyStateCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // instance.
                if(this.displyStateCommand == null)
                {
                    this.displyStateCommand = new RelayCommand(this.DisplyStateExecute);
                }
                return this.displyStateCommand;
            }
        }

        private void DisplyStateExecute(object a)
        {
            // Options are built before the button is disabled. The decision reads the backing
            // field, so the toggle is driven by the last state the device reported, not by a
            // command parameter.
            var options = this.GetInteractiveMsgOptin(this.IsSetDISPlaySTATeAccepted);
            this.DisplyStateEnabled = false;
            // Example: if the last reply showed the display off (false), "1" is sent; if it showed
            // it on, "0" is sent.
            if (!this.displyState)
            {
                this.Programming.SetDISPlaySTATe("1", options);
            }
            else
            {
                this.Programming.SetDISPlaySTATe("0", options);
            }
        }

        private void IsSetDISPlaySTATeAccepted(IReceivedMessage Answer)
        {
            // A null answer, a reply that isn't a set message, or a rejection all skip the
            // read-back. The button is still re-enabled in every case, so it can't stay greyed out
            // after a reply.
            if (Answer != null)
            {
                var receivedMsg = Answer as ReceivedSetMessage;
                if (receivedMsg != null)
                {
                    if (receivedMsg.IsCommandAccepted())
                    {
                        // On acceptance the state is read back rather than assumed, and
                        // UpdateDisplyState sets DisplyState from that reply.
                        this.Programming.QueryDISPlaySTATe(GetInteractiveMsgOptin(this.UpdateDisplyState));
                    }
                }
            }
            this.DisplyStateEnabled = true;
        }

        #endregion

        #region DisplyFlash

        public ICommand DisplyFlashCommand
        {
            get
            {
                if (this.displyFlashCommand == null)
                {
                    this.displyFlashCommand = new RelayCommand(this.DisplyFlashExecute);
                }
                return this.displyFlashCommand;
            }
        }

        private void DisplyFlashExecute(object a)
        {
            // This follows the same toggle pattern as the display state, using the cached flash
            // flag: false sends "1", true sends "0".
            var options = this.GetInteractiveMsgOptin(this.IsSetDISPlayFLAShAccepted);
            this.DisplyFlashEnabled = false;
            if (!this.displyFlash)
            {
                this.Programming.SetDISPlayFLASh("1", options);
            }
            else
            {
                this.Programming.SetDISPlayFLASh("0", options);
            }
        }

        private void IsSetDISPlayFLAShAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var receivedMsg = Answer as ReceivedSetMessage;
                if (receivedMsg != null)
                {
                    if (receivedMsg.IsCommandAccepted())
                    {
                        // The read-back goes through the interactive wrapper. That wrapper puts
                        // the polling flag, which UpdateDisplyFlash clears, back to its prior
                        // value.
                        this.Programming.QueryDISPlayFLASh(GetInteractiveMsgOptin(this.UpdateDisplyFlashInteractive));
                    }
                    else
                    {
                    }
                }
            }
            // The button is re-enabled for every reply, accepted or not.
            this.DisplyFlashEnabled = true;
        }

        #endregion

        #region LANReset

        public ICommand LANResetCommand
        {
            get
            {
                if (this.lANResetCommand == null)
                {
                    this.lANResetCommand = new RelayCommand(this.LANResetExecute);
                }
                return this.lANResetCommand;
            }
        }

        /// <summary>
        /// This uses the same confirm-then-send flow as the Genesys SCPI panel, and a No answer
        /// sends nothing.
        /// </summary>
        private async void LANResetExecute(object _)
        {
            var Confirm = await HasUserConfirmLANReset();
            if (Confirm)
            {
                Programming.SetSYSTemLANRESet(GetInteractiveMsgOptin(SetSYSTemLANRESetCallback));
            }
        }

        /// <summary>
        /// This runs for any reply without reading it. It publishes removal of the main connection,
        /// then fully disconnects by the device key.
        /// </summary>
        private void SetSYSTemLANRESetCallback(IReceivedMessage receivedMessage)
        {
            VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventsManager.Instance.eventHanlder.GetEvent<RemoveMainConnectionFromMultiModelEvent>().Publish(true);
            BaseCoreViewModel.FullDisconnection(Device.Key);
        }

        #endregion

        #region LEDID

        #region LEDIDOn

        public ICommand LEDIDOnCommand
        {
            get
            {
                if (this.lEDIDOnCommand == null)
                {
                    this.lEDIDOnCommand = new RelayCommand(this.LEDIDOnExecute);
                }
                return this.lEDIDOnCommand;
            }
        }

        private void LEDIDOnExecute(object a)
        {
            // The on command sends the literal "1"; the off command sends the inherited Off value.
            this.Programming.SetSYSTemLANIDLED("1", this.GetInteractiveMsgOptin(this.IsSetSYSTemLANIDLEDOnAccepted));
        }

        private void IsSetSYSTemLANIDLEDOnAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var receivedMsg = Answer as ReceivedSetMessage;
                if (receivedMsg != null)
                {
                    if (receivedMsg.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

        #endregion

        #region LEDIDOff

        public ICommand LEDIDOffCommand
        {
            get
            {
                if (this.lEDIDOffCommand == null)
                {
                    this.lEDIDOffCommand = new RelayCommand(this.LEDIDOffExecute);
                }
                return this.lEDIDOffCommand;
            }
        }

        private void LEDIDOffExecute(object a)
        {
            this.Programming.SetSYSTemLANIDLED(Off, this.GetInteractiveMsgOptin(this.IsSetSYSTemLANIDLEDOffAccepted));
        }

        private void IsSetSYSTemLANIDLEDOffAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                var receivedMsg = Answer as ReceivedSetMessage;
                if (receivedMsg != null)
                {
                    if (receivedMsg.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Methods

        private void TimerFunction(Object a)
        {
            if (this.HasAllQueriesReceived)
            {
                // Clearing the flag before sending stops later ticks from adding another batch
                // until it is set true again. The four queries go out in this order on each tick
                // that passes the gate.
                this.HasAllQueriesReceived = false;
                this.Programming.QueryDISPlayFLASh(GetNonInteractiveMsgOptin(this.UpdateDisplyFlash));
                this.Programming.QueryDISPlaySTATe(GetNonInteractiveMsgOptin(this.UpdateDisplyState));
                this.Programming.QueryOUTPutPON(GetNonInteractiveMsgOptin(this.UpdateAutoMode));
                this.Programming.QuerySYSTemREMote(GetNonInteractiveMsgOptin(this.UpdateControlMode));
            }
        }

        /// <summary>
        /// Parses a query reply. A message that isn't a query, a null answer, or any text other
        /// than "1", "0", On or Off leaves DisplyState unchanged.
        /// </summary>
        private void UpdateDisplyState(IReceivedMessage Answer)
        {
            ReceivedQueryMessage queryResponse = Answer as ReceivedQueryMessage;
            if (queryResponse != null)
            {
                String strPon = queryResponse.GetAnswer();
                if (strPon != null)
                {
                    // The answer is lower-cased before comparing, so "ON" becomes "on". On and Off
                    // match only if they hold lower-case text.
                    strPon = strPon.ToLower();
                    if (strPon == "1" || strPon == On)
                    {
                        this.DisplyState = true;
                    }
                    else if (strPon == "0" || strPon == Off)
                    {
                        this.DisplyState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Parses flash replies the same way as UpdateDisplyState, for both polled and interactive
        /// reads.
        /// </summary>
        private void UpdateDisplyFlash(IReceivedMessage Answer)
        {
            ReceivedQueryMessage queryResponse = Answer as ReceivedQueryMessage;
            if (queryResponse != null)
            {
                String strPon = queryResponse.GetAnswer();
                if (strPon != null)
                {
                    strPon = strPon.ToLower();
                    if (strPon == "1" || strPon == On)
                    {
                        this.DisplyFlash = true;
                    }
                    else if (strPon == "0" || strPon == Off)
                    {
                        this.DisplyFlash = false;
                    }
                }
            }
            // This runs after every call, including ignored replies, so the flag ends false
            // whatever the answer was.
            this.HasAllQueriesReceived = false;
        }

        /// <summary>
        /// Updates the flash state from an interactive reply and keeps the polling flag as it was.
        /// </summary>
        private void UpdateDisplyFlashInteractive(IReceivedMessage Answer)
        {
            // Example: with the flag true, UpdateDisplyFlash ends by setting it false, and the
            // next line restores true. An interactive read-back therefore doesn't change when the
            // timer next polls.
            Boolean queriesReceived = this.HasAllQueriesReceived;
            this.UpdateDisplyFlash(Answer);
            this.HasAllQueriesReceived = queriesReceived;
        }

        /// <summary>
        /// Shows the same dialog as the Genesys SCPI panel. LANResetExecute continues only when
        /// this yields true.
        /// </summary>
        protected async Task<bool> HasUserConfirmLANReset()
        {
            return await BaseViewModel.NotifyDialogMessageYesNo(UserDialogMessages.NotifyUserBeforeLANReset,
                UserDialogMessages.AskLANResetContinue);
        }

        protected override void InitialClass(Boolean ConnectionState)
        {
            base.InitialClass(ConnectionState);
            // The three display enabled flags follow the connection state: false greys out the
            // controls, and true enables them.
            this.DisplyStateEnabled = ConnectionState;
            this.DisplyTestEnabled = ConnectionState;
            this.DisplyFlashEnabled = ConnectionState;
            // InitialClass always shows the display settings. Only the LAN controls depend on the
            // interface, which is read once here.
            this.DisplySettingVisibility = Visibility.Visible;
            if(BaseDCViewModel.Interface == EInterface.LAN)
            {
                this.LANResetVisibility = Visibility.Visible;
                this.LEDIDVisibility = Visibility.Visible;
            }
            else
            {
                this.LEDIDVisibility = Visibility.Collapsed;
                this.LANResetVisibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
