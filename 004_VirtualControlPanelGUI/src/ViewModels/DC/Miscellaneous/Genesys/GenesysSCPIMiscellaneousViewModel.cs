/*
 * A Genesys SCPI panel that extends the shared save and restore controls with a LAN reset, LAN ID
 * LED on and off commands, and the same timer polling as the GEN panel. InitialClass shows the LAN
 * reset and LED controls only when the static interface setting is LAN, and collapses them
 * otherwise. A LAN reset runs in two steps: the user confirms in a yes/no dialog, then the reset
 * request is sent. Its reply callback removes the main connection and fully disconnects the
 * device. The LED commands send their set request with an interactive reply callback.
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

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.Genesys
{
    internal class GenesysSCPIMiscellaneousViewModel : BaseGenesysMiscellaneousViewModel
    {
        #region Attributes

        private Visibility lANResetVisibility;
        private Visibility lEDIDVisibility;

        #region Commands

        private ICommand lANResetCommand;
        private ICommand lEDIDOnCommand;
        private ICommand lEDIDOffCommand;

        #endregion

        #endregion

        #region Constructors

        public GenesysSCPIMiscellaneousViewModel() : base()
        {
            this.OnTimerElapsed = this.TimerFunction;
        }

        #endregion

        #region Properties

        #region Visibility

        public Visibility LANResetVisibility
        {
            get { return this.lANResetVisibility; }
            set
            {
                this.lANResetVisibility = value;
                // This is set from InitialClass, and the notification lets bound views show or
                // hide the LAN reset control after the interface check.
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

        #endregion

        #region LANReset

        public ICommand LANResetCommand
        {
            get
            {
                if (this.lANResetCommand == null)
                {
                    // The command is created on first read and cached, so later reads return the
                    // same instance.
                    this.lANResetCommand = new RelayCommand(this.LANResetExecute);
                }
                return this.lANResetCommand;
            }
        }

        /// <summary>
        /// The method is async void to fit the relay command's delegate. The await makes the dialog
        /// answer arrive before any request is sent, and a No answer sends nothing.
        /// </summary>
        private async void LANResetExecute(object _)
        {
            var Confirm = await HasUserConfirmLANReset();
            if(Confirm)
            {
                Programming.SetSYSTemLANRESet(GetInteractiveMsgOptin(SetSYSTemLANRESetCallback));
            }
        }

        /// <summary>
        /// This runs for any reply, because the message is not inspected. It first publishes the
        /// main-connection removal event with true, then tears down the whole connection for this
        /// device's key.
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
            // The on command sends the literal "1", while the off command sends the inherited Off
            // value instead.
            this.Programming.SetSYSTemLANIDLED("1", this.GetInteractiveMsgOptin(IsSetSYSTemLANIDLEDOnAccepted));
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
            this.Programming.SetSYSTemLANIDLED(Off, this.GetInteractiveMsgOptin(IsSetSYSTemLANIDLEDOffAccepted));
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

        /// <summary>
        /// Shows the LAN reset warning and question as a yes/no dialog and yields the user's
        /// answer. LANResetExecute proceeds only on true.
        /// </summary>
        protected async Task<bool> HasUserConfirmLANReset()
        {
            return await BaseViewModel.NotifyDialogMessageYesNo(UserDialogMessages.NotifyUserBeforeLANReset,
                UserDialogMessages.AskLANResetContinue);
        }

        private void TimerFunction(Object a)
        {
            if (this.HasAllQueriesReceived)
            {
                // This uses the same gate as the GEN panel: the flag is cleared before the two
                // queries, so overlapping ticks don't stack requests.
                this.HasAllQueriesReceived = false;
                this.Programming.QueryOUTPutPON(GetNonInteractiveMsgOptin(this.UpdateAutoMode));
                this.Programming.QuerySYSTemREMote(GetNonInteractiveMsgOptin(this.UpdateControlMode));
            }
        }

        protected override void InitialClass(Boolean ConnectionState)
        {
            base.InitialClass(ConnectionState);
            // Interface is read once here. The visibilities therefore reflect the interface at
            // initialization time and change only when InitialClass runs again.
            if (BaseDCViewModel.Interface == EInterface.LAN)
            {
                this.LANResetVisibility = Visibility.Visible;
                this.LEDIDVisibility = Visibility.Visible;
            }
            else
            {
                this.LANResetVisibility = Visibility.Collapsed;
                this.LEDIDVisibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
