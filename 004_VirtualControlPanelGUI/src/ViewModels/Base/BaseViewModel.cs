/*
 * Common base for the GUI view models. In its constructor each instance subscribes to the app-wide
 * shutdown, accent, theme and GUI-rendered events and routes them to virtual hooks, which are
 * empty here. It shows MahApps message dialogs with the WorkSpaceViewModel from the container as
 * context, either queued on the dispatcher or awaited by the caller. IDataErrorInfo validation
 * runs a list of delegates in the order they were added.
 */
using MahApps.Metro.Controls.Dialogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.GUI.ViewModels.Workspace;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.Base
{
    internal abstract class BaseViewModel : SynchronizeDispatcher , System.ComponentModel.IDataErrorInfo, IBaseViewModel
    {
        #region Fields
        private static IDialogCoordinator dialogCoordinator;
        #endregion

        #region Ctor
        public BaseViewModel()
        {
            CommonSubscribers();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Resolved on first use to the shared MahApps coordinator and cached for all view models.
        /// </summary>
        private static IDialogCoordinator DialogCoordinator
        {
            get
            {
                if (dialogCoordinator == null)
                    dialogCoordinator = MahApps.Metro.Controls.Dialogs.DialogCoordinator.Instance;

                return dialogCoordinator;
            }
        }
        private bool isWaitingForData;
        public bool IsWaitingForData
        {
            get
            {
                return isWaitingForData;
            }
            set
            {
                this.isWaitingForData = value;
                OnPropertyChanged(nameof(IsWaitingForData));
            }
        }
        /// <summary>
        /// Set true by InitializeViewModel; derived classes may also set it.
        /// </summary>
        public bool IsViewModelInitialized
        {
            get;
            protected set;
        }
        #endregion

        #region Private methods
        private void CommonSubscribers()
        {
            // Every constructed view model subscribes, so each instance receives every published
            // event of these four kinds through its overrides.
            VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventsManager.Instance.eventHanlder.GetEvent<ShutDownEvent>().Subscribe(FireOnShutDown);
            VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventsManager.Instance.eventHanlder.GetEvent<AppAccentChangedEvent>().Subscribe(FireOnAccentsChangedEvent);
            VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventsManager.Instance.eventHanlder.GetEvent<AppThemeChangedEvent>().Subscribe(FireOnThemesChangedEvent);
            VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventsManager.Instance.eventHanlder.GetEvent<GUIRenderedEvent>().Subscribe(FireOnGUIRenderedEvent);
        }

        #region Event firing methods
        protected virtual void FireOnGUIRenderedEvent(bool isRendered)
        {          
        }
        protected virtual void FireOnThemesChangedEvent(byte[] color)
        {
        }
        protected virtual void FireOnAccentsChangedEvent(byte[] color)
        {
        }
        protected virtual void FireOnShutDown(bool isShuttingDown)
        {
        }
        #endregion

        #region NotifyMessages    
        /// <summary>
        /// Returns at once: the dialog is built and shown inside an action queued with
        /// BeginInvokeDispatcher, so callers cannot await it or see when it closes. A null message
        /// shows nothing.
        /// </summary>
        protected static void NotifyErrorMessage(string ContentMessage)
        {
            System.Action Dispatcherfunc = async () =>
            {
                var mySettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = UserDialogMessages.Close,
                    AnimateShow = true,
                    AnimateHide = false
                };
                if (ContentMessage != null)
                {
                    // The workspace view model, not this instance, is passed as the dialog
                    // context.
                    IBaseViewModel ActiveViewModel = ContainerManager.Resolve<WorkSpaceViewModel>();
                    await DialogCoordinator.ShowMessageAsync(ActiveViewModel, UserDialogMessages.ERROR, ContentMessage, MessageDialogStyle.Affirmative, mySettings);
                }
            };
            BeginInvokeDispatcher(Dispatcherfunc);
        }

        /// <summary>
        /// Same dialog as NotifyErrorMessage, but shown without dispatching and awaited until it
        /// closes.
        /// </summary>
        protected static async Task NotifyErrorMessageAsync(string ContentMessage)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = UserDialogMessages.Close,
                AnimateShow = true,
                AnimateHide = false
            };
            if (ContentMessage != null)
            {
                IBaseViewModel ActiveViewModel = ContainerManager.Resolve<WorkSpaceViewModel>();
                await DialogCoordinator.ShowMessageAsync(ActiveViewModel, UserDialogMessages.ERROR, ContentMessage, MessageDialogStyle.Affirmative, mySettings);
            }
        }

        /// <summary>
        /// Instance counterpart of NotifyErrorMessage with a caller-supplied title; also queued and
        /// not awaitable.
        /// </summary>
        protected void NotifyMessage(string Title, string ContentMessage)
        {
            System.Action Dispatcherfunc = async () =>
            {
                var mySettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = UserDialogMessages.Close,
                    AnimateShow = true,
                    AnimateHide = false
                };
                if (ContentMessage != null)
                {
                    IBaseViewModel ActiveViewModel = ContainerManager.Resolve<WorkSpaceViewModel>();
                    await DialogCoordinator.ShowMessageAsync(ActiveViewModel, Title, ContentMessage, MessageDialogStyle.Affirmative, mySettings);
                }
            };
            BeginInvokeDispatcher(Dispatcherfunc);
        }

        /// <summary>
        /// Returns true only when Yes closes the dialog; a null title or message shows nothing and
        /// returns false, the same as No.
        /// </summary>
        protected static async Task<bool> NotifyDialogMessageYesNo(string DialogTitle, string ContentMessage)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = UserDialogMessages.Yes,
                NegativeButtonText = UserDialogMessages.No,
                AnimateShow = true,
                AnimateHide = false
            };
            if (DialogTitle != null && ContentMessage != null)
            {
                IBaseViewModel ActiveViewModel = ContainerManager.Resolve<WorkSpaceViewModel>();
                MessageDialogResult result = await DialogCoordinator.ShowMessageAsync(ActiveViewModel, DialogTitle, ContentMessage, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                return result == MessageDialogResult.Affirmative;
            }
            return false;
        }

        /// <summary>
        /// If any of the four strings is null, no dialog is shown and false is returned.
        /// </summary>
        protected async Task<bool> NotifyDialogMessageCustom(string DialogTitle, string ContentMessage, string AffirmativeString, string NegativeString)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = AffirmativeString,
                NegativeButtonText = NegativeString,
                AnimateShow = true,
                AnimateHide = false
            };
            if (DialogTitle != null && ContentMessage != null && AffirmativeString != null && NegativeString != null)
            {
                IBaseViewModel ActiveViewModel = ContainerManager.Resolve<WorkSpaceViewModel>();
                MessageDialogResult result = await DialogCoordinator.ShowMessageAsync(ActiveViewModel, DialogTitle, ContentMessage, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                return result == MessageDialogResult.Affirmative;
            }
            return false;
        }
        #endregion
        #endregion

        #region Error handeling

        private List<ValidationDelegate> validationDelegates;
        /// <summary>
        /// Returns the error message for the property, or null when the delegate has no complaint.
        /// </summary>
        protected delegate string ValidationDelegate(string propertyName);

        private List<ValidationDelegate> ValidationDelegates
        {
            get
            {
                if (this.validationDelegates == null)
                {
                    this.validationDelegates = new List<ValidationDelegate>();
                }

                return this.validationDelegates;
            }
        }

        protected void AddValidationDelegate(ValidationDelegate func)
        {
            this.ValidationDelegates.Add(func);
        }

        /// <summary>
        /// Delegates are equal when target and method match, so an equivalent new delegate removes
        /// a registered one. Remove drops only the first match, so a delegate added twice stays
        /// once.
        /// </summary>
        protected void RemoveValidationDelegate(ValidationDelegate func)
        {
            if (this.ValidationDelegates.Contains(func))
            {
                this.ValidationDelegates.Remove(func);
            }
        }

        /// <summary>
        /// Always null: errors are reported per property through the indexer only.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public string this[string propertyName]
        {
            get
            {
                return this.GetValidationError(propertyName);
            }
        }
        /// <summary>
        /// The first non-null message wins, so earlier delegates take priority; with none
        /// registered, or all returning null, the result is null, meaning the property is valid.
        /// </summary>
        protected string GetValidationError(string propertyName)
        {
            string ValidationErrorMessage = null;
            foreach (ValidationDelegate func in this.ValidationDelegates)
            {
                ValidationErrorMessage = func.Invoke(propertyName);
                if (ValidationErrorMessage != null)
                    return ValidationErrorMessage;
            }
            return ValidationErrorMessage;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Contains no await, so the returned task is already complete; overrides that skip base
        /// must set IsViewModelInitialized themselves.
        /// </summary>
        public virtual async Task InitializeViewModel()
        {
            this.IsViewModelInitialized = true;
        }
        #endregion
    }
}
