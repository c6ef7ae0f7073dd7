/*
 * Base for dialog-style sub windows. Creating one publishes an overlay-on signal through a static
 * event. Closing one runs the injected close delegate on the UI thread, then publishes
 * overlay-off. Fatal errors, shutdown and any connection change that is not connected all close
 * the window. The owner supplies the close delegate through SetCloseMethod, and subclasses call
 * CommonSubscribers to add the shutdown subscription, since connection and fatal-error events
 * already arrive through the base constructor.
 */
using MahApps.Metro.Controls.Dialogs;
using Prism.Commands;
using System;
using System.Windows;
using System.Windows.Controls;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.Delegates;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;

namespace VirtualControlPanel.GUI.ViewModels.Base
{
    class SubWindowBaseViewModel : BaseCoreViewModel
    {
        private CloseWindow Close;
        private static IDialogCoordinator dialogCoordinator;

        public SubWindowBaseViewModel()
        {
            PublishOverlayBackgroundEvent(new OverlayBackgroundEvent(true));
        }
        /// <summary>
        /// Static and initialised with an empty handler, so publishing never finds it null unless
        /// every handler is removed. Listeners receive a null sender from all sub windows.
        /// </summary>
        public static event OverlayBackgroundEventHandler OverlayBackgroundEvent = (a, e) => { };

        private IDialogCoordinator DialogCoordinator
        {
            get
            {
                if (dialogCoordinator == null)
                {
                    // MahApps' shared coordinator, cached in a static field for all sub windows.
                    dialogCoordinator = MahApps.Metro.Controls.Dialogs.DialogCoordinator.Instance;
                }
                return dialogCoordinator;
            }
        }

        protected async System.Threading.Tasks.Task<bool> NotifyDialogMessageCustomAsync(string DialogTitle, string ContentMessage, string AffirmativeString, string NegativeString, MessageDialogResult dialogResultOnCancel = MessageDialogResult.Negative)
        {
            MahApps.Metro.Controls.Dialogs.MetroDialogSettings mySettings = new MahApps.Metro.Controls.Dialogs.MetroDialogSettings
            {
                AffirmativeButtonText = AffirmativeString,
                NegativeButtonText = NegativeString,
                AnimateShow = true,
                AnimateHide = false,
                DialogResultOnCancel = dialogResultOnCancel,
                DefaultButtonFocus = MessageDialogResult.Negative,
            };
            
            // If any text is null, no dialog is shown and the result is false. Otherwise only the
            // affirmative button gives true, and cancelling maps to dialogResultOnCancel, which is
            // negative by default.
            if ((DialogTitle != null) && (ContentMessage != null) && (AffirmativeString != null) && (NegativeString != null))
            {
                // MahApps finds the window through a view registered with this view model as its
                // dialog context.
                MessageDialogResult result = await DialogCoordinator.ShowMessageAsync(this, DialogTitle, ContentMessage, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                return (result == MessageDialogResult.Affirmative);
            }
            else
            { return false; }
        }

        public void SetCloseMethod(CloseWindow close)
        {
            Close = close;
        }

        protected void CloseWindow()
        {
            // Ensure execution in the correct thread
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                // Close must already be set through SetCloseMethod, or this throws a
                // NullReferenceException on the dispatcher.
                Close(null);
                PublishOverlayBackgroundEvent(new OverlayBackgroundEvent(false));
            });
        }

        protected void CommonSubscribers()
        {
            EventsManager.Instance.eventHanlder.GetEvent<ShutDownEvent>().Subscribe(FireOnShutDown);
            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Subscribe(FireOnConnectionChange);
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEvent>().Subscribe(FireOnFatalErrorEvent);
        }

        protected override void FireOnFatalErrorEvent(string message) { CloseWindow(); }
        protected override void FireOnShutDown(bool a) { CloseWindow(); }
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            if (e.IsConnected != true) { CloseWindow(); }
        }

        private void PublishOverlayBackgroundEvent(OverlayBackgroundEvent overlayBackgroundEvent)
        {
            OverlayBackgroundEvent?.Invoke(null, overlayBackgroundEvent);
        }
    }
}
