/*
 * Common base for the installer's main view models. It offers a lazily resolved IBundle shared by
 * all of them, MahApps message and progress dialogs, and property-change notifications routed
 * through SynchronizeDispatcher.BeginInvokeDispatcher. Each instance subscribes FireOnClosingEvent
 * to OnClosingEvent at construction, so subclasses react to closing by overriding that hook.
 * InitializeViewModel only sets IsViewModelInitialized, and derived classes extend it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using PackageManager.GUI.Events.EventAggregator;
using PackageManager.Installer.Bundles;
using MahApps.Metro.Controls.Dialogs;
using PackageManager.Installer.Models;
using Prism.Services.Dialogs;
using FenleVik.CoreHelpers;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;

namespace PackageManager.GUI.ViewModels.Base
{
    internal abstract partial class BaseViewModel : SynchronizeDispatcher, IBaseViewModel
    {

        /* --- private constant members --- */
        private const string CloseTitle = "Close";
        /// <summary>
        /// ErrorTitle is the title of every dialog from NotifyDialogErrorMessage; CloseTitle labels
        /// the single button of the affirmative-only dialogs.
        /// </summary>
        private const string ErrorTitle = "ERROR";
        /* --- private constant members --- */

        /* --- private members --- */
        private static IBundle bundle;
        /// <summary>
        /// Both static fields are filled on first use by their properties and then reused by every
        /// view model instance.
        /// </summary>
        private static IDialogCoordinator dialogCoordinator;
        private Action<string> logMessage;
        /* --- private members --- */

        public BaseViewModel()
        {
            WireAndSubscribeBaseEvents();
        }

        protected void ShutdownApplication()
        {
            // If CustomBA.Dispatcher is null, the null-conditional call skips the shutdown and
            // nothing happens.
            var currentDispatcher = CustomBA.Dispatcher;
            currentDispatcher?.InvokeShutdown();
        }

        protected void AddLoggerMessage(string message)
        {

            LogMessage(message);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Notifications are not raised directly: each is handed to
            // SynchronizeDispatcher.BeginInvokeDispatcher, which calls the base implementation
            // with the same property name.
            SynchronizeDispatcher.BeginInvokeDispatcher(new System.Action(() => base.OnPropertyChanged(propertyName)));
        }

        /* --- properties --- */
        public bool IsViewModelInitialized { get; protected set; }
        protected IBundle Bundle
        {
            get
            {
                if (bundle == null)
                {
                    // Resolved from ContainerManager only while the static field is null, so the
                    // first view model to read Bundle fixes the instance the others share.
                    bundle = ContainerManager.Resolve<IBundle>();
                }
                return bundle;
            }
        }
        private IDialogCoordinator DialogCoordinator
        {
            get
            {
                if (dialogCoordinator == null)
                {
                    dialogCoordinator = MahApps.Metro.Controls.Dialogs.DialogCoordinator.Instance;
                }
                return dialogCoordinator;
            }
        }
        /* --- properties --- */

        /* --- protected methods --- */
        protected async Task<bool> NotifyDialogMessageCustomAsync(string DialogTitle, string ContentMessage, string AffirmativeString, string NegativeString, MessageDialogResult dialogResultOnCancel = MessageDialogResult.Negative)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = AffirmativeString,
                NegativeButtonText = NegativeString,
                AnimateShow = true,
                AnimateHide = false,
                DialogResultOnCancel = dialogResultOnCancel,
                DefaultButtonFocus = MessageDialogResult.Affirmative
            };
            // If any of the four strings is null, no dialog is shown and the method returns false,
            // the same result as the user choosing the negative button.
            if (DialogTitle != null && ContentMessage != null && AffirmativeString != null && NegativeString != null)
            {
                var res = await DialogCoordinator.ShowMessageAsync(this, DialogTitle, ContentMessage, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                // Only the affirmative button yields true. Cancelling maps to
                // dialogResultOnCancel, which defaults to Negative and so also gives false.
                return res == MessageDialogResult.Affirmative;
            }
            return false;
        }
        protected void NotifyDialogErrorMessage(string ContentMessage)
        {
            // The dialog is posted through InvokeDispatcher as an async lambda, so the caller does
            // not wait for the user to close it. A null message shows nothing.
            InvokeDispatcher(new Action(async () =>
            {
                var mySettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = CloseTitle,
                    AnimateShow = true,
                    AnimateHide = false
                };
                if (ContentMessage != null)
                {
                    await DialogCoordinator.ShowMessageAsync(this, ErrorTitle, ContentMessage, MessageDialogStyle.Affirmative, mySettings);
                }
            }));
        }
        protected void NotifyDialogMessage(string Title, string ContentMessage)
        {
            InvokeDispatcher(new Action(async () =>
            {
                var mySettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = CloseTitle,
                    AnimateShow = true,
                    AnimateHide = false
                };
                if (ContentMessage != null)
                {
                    await DialogCoordinator.ShowMessageAsync(this, Title, ContentMessage, MessageDialogStyle.Affirmative, mySettings);
                }
            }));
        }
        /// <summary>
        /// Unlike NotifyDialogMessage, this version skips InvokeDispatcher and lets the caller
        /// await until the dialog is closed.
        /// </summary>
        protected async Task NotifyDialogMessageAsync(string Title, string ContentMessage)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = CloseTitle,
                AnimateShow = true,
                AnimateHide = false
            };
            if (ContentMessage != null)
            {
                await DialogCoordinator.ShowMessageAsync(this, Title, ContentMessage, MessageDialogStyle.Affirmative, mySettings);
            }
        }

        protected void NotifyDialogProgressMessage(string Title, string ContentMessage)
        {
            InvokeDispatcher(new Action(async () =>
            {
                var mySettings = new MetroDialogSettings()
                {
                    NegativeButtonText = "Close now",
                    AnimateShow = false,
                    AnimateHide = false
                };
                // isCancelable is passed as false, and the dialog is switched to indeterminate
                // progress. The controller stays local to this lambda.
                var controller = await DialogCoordinator.ShowProgressAsync(this, Title, ContentMessage, false, mySettings);
                controller.SetIndeterminate();
            }));
        }
        /* --- protected methods --- */

        /* --- private methods --- */
        protected virtual void FireOnClosingEvent(bool IsClosing)
        {

        }
        /// <summary>
        /// Runs from the base constructor, so every instance is subscribed with its
        /// FireOnClosingEvent override before any derived constructor body runs.
        /// </summary>
        private void WireAndSubscribeBaseEvents()
        {
            EventsManager.Instance.eventHanlder.GetEvent<OnClosingEvent>().Subscribe(FireOnClosingEvent);
        }
        /* --- private methods --- */

        /* --- IBaseViewModel methods --- */
        public virtual async Task InitializeViewModel()
        {
            // Contains no await, so it completes synchronously right after setting the flag.
            IsViewModelInitialized = true;
        }
        /* --- IBaseViewModel methods --- */

    }
}
