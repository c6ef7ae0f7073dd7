/*
 * Ties the polling timer to connection and tab state. Activating the tab starts polling and
 * deactivating it stops polling. A disconnection stops polling and drops this view model's event
 * subscriptions.
 */
using System.Threading.Tasks;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers.Attributes;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.GUI.ViewModels.Base;


namespace VirtualControlPanel.GUI.ViewModels.Base
{
    // Implements [Dynamic] interface
    abstract class DynamicBaseViewModel : BaseTabViewModel, IDynamic
    {
        protected int TimerInterval = 2000;
        private const int TimerDelay = 0;


        public DynamicBaseViewModel()
        {

        }

        private void CommonUnsubscribers()
        {
            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Unsubscribe(FireOnConnectionChange);
            EventsManager.Instance.eventHanlder.GetEvent<ShutDownEvent>().Unsubscribe(FireOnShutDown);
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEvent>().Unsubscribe(FireOnFatalErrorEvent);
            EventsManager.Instance.eventHanlder.GetEvent<AppAccentChangedEvent>().Unsubscribe(FireOnAccentsChangedEvent);
            EventsManager.Instance.eventHanlder.GetEvent<AppThemeChangedEvent>().Unsubscribe(FireOnThemesChangedEvent);
        }

        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            // Whenever a device gets disconnected
            // Prepare this ViewModel for next connected device
            if (e.IsConnected == false)
            {
                SynchronizationWithQueries(false);
                // Removes the handlers for connection, shutdown, fatal-error, accent and theme
                // events, so this instance receives none of them after a disconnection.
                CommonUnsubscribers();
            }
            else { akf = true; }
        }

        public override async Task OnActivatedChanged(object sender, TabStateEvent e)
        {
            await base.OnActivatedChanged(sender, e);
            // Runs after the base handlers finish. With e.IsActive true and OnTimerElapsed set,
            // polling starts immediately, while false disposes the timer.
            SynchronizationWithQueries(e.IsActive);
        }

        /// <summary>
        /// Only forwards to the base initialization.
        /// </summary>
        public override Task InitializeViewModel()
        {
            return base.InitializeViewModel();
        }

    }
}
