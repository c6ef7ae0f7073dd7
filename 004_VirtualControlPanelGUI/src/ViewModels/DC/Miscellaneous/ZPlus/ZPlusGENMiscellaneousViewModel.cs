/*
 * GEN variant of the Z+ Miscellaneous tab that adds background polling and a factory reset. The
 * timer callback queries the PON and control-source state without user interaction, and
 * HasAllQueriesReceived keeps a new pair of queries from being sent until the control-mode reply
 * has been handled. A factory reset asks for confirmation, stops background queries and sends the
 * reset. Its reply then removes the main connection and fully disconnects the device.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using Prism.Events;

namespace VirtualControlPanel.GUI.ViewModels.DC.Miscellaneous.ZPlus
{
    internal class ZPlusGENMiscellaneousViewModel : BaseZPlusMiscellaneousViewModel
    {
        public ZPlusGENMiscellaneousViewModel() : base()
        {
            // The timer in the base class calls TimerFunction through this delegate.
            OnTimerElapsed = TimerFunction;
        }

        #region Variables
        private Visibility factoryResetVisibility;
        #endregion

        #region Properties
        public Visibility FactoryResetVisibility
        {
            get { return factoryResetVisibility; }
            set
            {
                factoryResetVisibility = value;
                OnPropertyChanged(nameof(FactoryResetVisibility));
            }
        }

        /// <summary>
        /// Fixed text shown to the user; it has only a getter.
        /// </summary>
        private const string factoryResetDefaultToolTip = "Restore factory default parameters and set communication interface to RS232.";
        public string FactoryResetDefaultToolTip
        {
            get { return factoryResetDefaultToolTip; }
        }
        #endregion

        // Factory Default Command
        private ICommand factoryResetDefaultCommand;
        public ICommand FactoryResetDefaultCommand
        {
            get
            {
                return factoryResetDefaultCommand ??= new RelayCommand(FactoryResetDefaultExecute);
            }
        }

        private void FactoryResetDefaultExecute(object _)
        {
            OnFactoryResetButton();
        }

        private void TimerFunction(object _)
        {
            if (HasAllQueriesReceived)
            {
                // The flag is cleared before sending, so later ticks skip polling until
                // UpdateControlMode sets it back. The PON reply alone does not release it.
                HasAllQueriesReceived = false;
                Programming.QueryOUTPutPON(GetNonInteractiveMsgOptin(UpdateAutoMode));
                Programming.QuerySYSTemREMote(GetNonInteractiveMsgOptin(UpdateControlMode));
            }
        }

        private async void OnFactoryResetButton()
        {
            if (await HasUserConfirmFactoryReset())
            {
                // Background polling is switched off before the reset is sent, so no more queries
                // go to a device that is about to be reset and disconnected.
                BackgroundQueriesEnable(false);
                Programming.SetSYSTemFRST(null, GetInteractiveMsgOptin(SetSYSTemFRSTCallback));
            }
        }

        private void SetSYSTemFRSTCallback(IReceivedMessage receivedMessage)
        {
            // Runs for any reply, without checking acceptance. The removal event is published
            // before FullDisconnection drops the device with its key.
            EventsManager.Instance.eventHanlder.GetEvent<RemoveMainConnectionFromMultiModelEvent>().Publish(true);
            FullDisconnection(Device.Key);
        }

        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);

            // Unlike the Z+ base, this variant also shows the factory reset control, whatever the
            // connection state.
            FactoryResetVisibility = Visibility.Visible;
        }
    }
}
