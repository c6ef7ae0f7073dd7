/*
 * Keeps the initial settings tab from being left while a scan runs without the user agreeing. The
 * view model learns the scan state from ScanningStateChangeEvent, which it subscribes to in
 * InitializeViewModel, so that call must come before the tab-change check can work. If the tab is
 * deactivated during a scan, the user is asked what to do. Yes publishes StopScanningEvent and
 * waits until the scan reports that it has stopped; no marks the tab change as refused.
 */
using System;
using System.Threading.Tasks;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.CrossPlatform.Events;
using Prism.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    internal class InitialSettingsViewModel : ConstantBaseViewModel
    {
        private const string Name = "Initial Settings";
        private bool IsScanning = false;
        public InitialSettingsViewModel() : base()
        {
            TabName = Name;
        }
        #region "Initialization"
        #region "EventsWiring"
        private void WireUpEvents()
        {
            EventsManager.Instance.eventHanlder.GetEvent<ScanningStateChangeEvent>().Subscribe(FireOnScanningStateChangeEvent);
        }
        #endregion
        #endregion
        #region "Events Fires Methods"
        private void FireOnScanningStateChangeEvent(bool state)
        {
            IsScanning = state;
        }

        private static void PublishStopScanningEvent() => EventsManager.Instance.eventHanlder.GetEvent<StopScanningEvent>().Publish(true);

        private async Task WaitScanningToStop()
        {
            // Polls every 50 ms, and the loop ends only after a ScanningStateChangeEvent carrying
            // false has been received.
            while(IsScanning)
            {
                await Task.Delay(50);
            }
        }
        #endregion

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            WireUpEvents();
        }

        protected override async Task FireIsActivatedChanged(TabStateEvent e)
        {
            if (!e.IsActive && IsScanning)
            {
                if (await BaseViewModel.NotifyDialogMessageYesNo(UserDialogMessages.ScanRunningTitle, UserDialogMessages.MultiModelWhileScanRunningMessage))
                {
                    PublishStopScanningEvent();
                    // Awaited so the tab change goes ahead only after the scan has actually stopped.
                    await WaitScanningToStop();
                }
                else
                {
                    e.Refuse = true;
                }
            }
            // Runs in every case, so the base handler also sees a refused change through e.Refuse.
            await base.OnActivatedChanged(this, e);
        }
    }
}
