/*
 * Drives the progress and completion screen by reacting to events from the shared bundle and from
 * its executor and planner, all subscribed in the constructor. Progress events update the bound
 * percentages and the current package name. Planner and executor events cache the planned and
 * executed package maps, which IsPackageInstalled later reads to decide which post-run options to
 * offer. On completion, cleanup runs on a new thread, then InstallationEnd runs on the dispatcher
 * to set the result title, show follow-up child windows and signal the bundle. The single button
 * starts as Cancel and becomes Finish, and the job-done flag decides whether pressing it cancels
 * or closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.Events;
using PackageManager.GUI.Events.EventAggregator;
using PackageManager.GUI.Helpers;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.GUI.ViewModels.StatusBar;
using PackageManager.GUI.Views.ExeUninstallSeleciton;
using PackageManager.GUI.Views.InstallationCompleteSummary;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Executors;
using PackageManager.Installer.Helpers;
using PackageManager.Installer.PackageContainers;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.ProgressBar
{
    class ProgressBarViewModel : ConstantBaseViewModel
    {
        /// <summary>
        /// Used by GetResultTitle: the operation prefix, a space, then the result suffix. For
        /// example, Repair with "failed" gives "Repair failed".
        /// </summary>
        private const string TitleResult = "{0} {1}";
        private const string PartiallySuccessfulSuffix = "was partially successful";
        private const string CompletedSuccessfullySuffix = "completed successfully";
        private const string FailedSuffix = "failed";
        private const string InstallationPrefix = "Installation";
        private const string ModificationPrefix = "Modification";
        private const string RepairPrefix = "Repair";
        private const string UninstallationPrefix = "Uninstallation";
        private const string UpgradePrefix = "Upgrade";
        private const string CloseTitle = "Finish";
        private const string CancelTitle = "Cancel";
        /// <summary>
        /// Written to both progress bars at the end: full after success, empty after failure.
        /// </summary>
        private const int FullProgress = 100;
        private const int EmptyProgress = 0;

        /// <summary>
        /// Set to true by the bundle's user-cancel and installation-failed events. Together they
        /// gate cleanup, the post-run options, the close actions and the automatic close after an
        /// uninstall.
        /// </summary>
        private bool IsInstallationAbort;
        private bool IsInstallationFailed;

        /// <summary>
        /// Set when the window reports it is closing. The completion handler then shuts the
        /// application down.
        /// </summary>
        private bool CloseImmediatelyOnFinish;
        /// <summary>
        /// Becomes true on the bundle's job-done event. RequestClose uses it to choose between
        /// closing and cancelling.
        /// </summary>
        private bool IsJobDone;
        /// <summary>
        /// Cached from the planner and executor events and read together by IsPackageInstalled.
        /// PlannedPackages becomes null when planning fails.
        /// </summary>
        private IDictionary<EPackage, IPlannedPackage> PlannedPackages;
        private IDictionary<EPackage, IExecutedPackage> ExecutedPackages;

        /// <summary>
        /// Records that the third-party uninstall window was shown. An uninstall that ends cleanly
        /// with this set closes on its own.
        /// </summary>
        bool IsUserAlreadyAskUninstall3rdParty;

        private ICommand closeInstallerCommand;
        private string buttontext;
        private bool closeButtonEnabled;
        private bool isDefault;
        private bool isCancel;

        private Visibility progressBarViewVisibility;

        private Visibility ringProgressVisibility;
        private int installationProgress;
        private int packageProgress;
        private string packageName;
        private string installationStatusComplete;

        private bool invokeVirtualControlPanelChecked;
        private Visibility invokeVirtualControlPanelVisibility;
        private bool openShortcutsFolderChecked;
        private Visibility openDocumentsFolderVisibility;

        public ProgressBarViewModel()
        {
            // Defaults are applied first; from then on, every state change comes from the shared
            // Bundle's events.
            ClassInitialize();
            SubscribeEvents(Bundle);
        }

        #region Helper

        private string GetResultTitle(string action, string result) => string.Format(TitleResult, action, result);

        /// <summary>
        /// Switches the button's default and cancel roles off or on together.
        /// AskUserUninstall3rdParty turns them off while it runs and back on when it finishes.
        /// </summary>
        private void DefaultAndCancelButtonState(bool IsOn)
        {
            IsDefault = IsOn;
            IsCancel = IsOn;
        }

        private void ClassInitialize()
        {
            // Starts with the Cancel label, hidden progress areas, empty texts and zero progress.
            // The button starts enabled so the user can cancel right away.
            ButtonText = CancelTitle;
            ProgressBarViewVisibility = Visibility.Collapsed;
            RingProgressVisibility = Visibility.Hidden;
            InstallationStatusComplete = string.Empty;
            PackageName = string.Empty;
            PackageProgress = EmptyProgress;
            InvokeVirtualControlPanelChecked = false;
            InvokeVirtualControlPanelVisibility = Visibility.Collapsed;
            OpenDocumentsFolderChecked = false;
            OpenDocumentsFolderVisibility = Visibility.Collapsed;
            InstallationProgress = EmptyProgress;
            CloseButtonEnabled = true;
            IsJobDone = false;
            IsInstallationFailed = false;
            IsUserAlreadyAskUninstall3rdParty = false;
        }

        /// <summary>
        /// Target of the single button. Once the bundle has reported the job done, the press
        /// closes; before that, it asks the bundle to cancel.
        /// </summary>
        private void RequestClose()
        {
            if (IsJobDone)
            {
                Close(Bundle.Mode);
            }
            else
            {
                Cancel();
            }
        }

        private void Close(EActionMode mode)
        {
            // The button is disabled before any post-run action runs, so a repeated press is not
            // acted on.
            CloseButtonEnabled = false;

            // Post-run actions run only when nothing was aborted or failed and the bundle reports
            // success. The application is shut down in every case.
            if (!IsInstallationAbort && !IsInstallationFailed && Bundle.InstallationSucceeded)
            {
                // Documents are never opened after an uninstall, and OpenDocumentsFolder further
                // limits this to install, modify and repair.
                if (OpenDocumentsFolderChecked && mode != EActionMode.Uninstall)
                {
                    OpenDocumentsFolder(Bundle.DocumentationPath, mode);
                }
                if (InvokeVirtualControlPanelChecked)
                {
                    StartVirtualControlPanelExecutable();
                }
                // An upgrade restarts the bundle before the shutdown below.
                if (mode == EActionMode.Upgrade)
                {
                    Bundle.Restart();
                }
            }

            ShutdownApplication();
        }

        private void Cancel()
        {
            // Restores the Cancel label and hides both post-run options before the cancel request
            // goes to the bundle on the user's behalf.
            ButtonText = CancelTitle;
            InvokeVirtualControlPanelVisibility = Visibility.Collapsed;
            OpenDocumentsFolderVisibility = Visibility.Collapsed;
            Bundle.Cancel(ECanceledBy.User);
        }

        /// <summary>
        /// Shows the third-party selection window only if the detector finds at least one of the
        /// two shared components. The window is shown through the UI dispatcher and the returned
        /// task is awaited, so the button roles are restored only after that task completes. If
        /// neither component is found, the roles are switched off and straight back on, and the
        /// asked flag stays false.
        /// </summary>
        private async Task AskUserUninstall3rdParty()
        {
            DefaultAndCancelButtonState(false);

            bool IsIVIInstalledFly = false;
            if (Bundle.Detector.IsIVISharedComponentInstalled())
            {
                IsIVIInstalledFly = true;
            }

            bool IsWinPCAPInstalledFly = false;
            if (Bundle.Detector.IsWinpcapInstalled())
            {
                IsWinPCAPInstalledFly = true;
            }

            if (IsIVIInstalledFly || IsWinPCAPInstalledFly)
            {
                IsUserAlreadyAskUninstall3rdParty = true;

                await DispatcherHelper.UIDispatcher.Invoke(async () => {

                    ExeUninstallSelecitonView UninstallCheckOption = new ExeUninstallSelecitonView();
                    await ChildWindowManager.ShowChildWindowAsync(
                        (Control)Application.Current.MainWindow,
                        UninstallCheckOption,
                        ChildWindowManager.OverlayFillBehavior.FullWindow);
                });
            }

            DefaultAndCancelButtonState(true);
        }

        private void StartVirtualControlPanelExecutable()
        {
            // Nothing is started when the registry lookup returns null. The process is started
            // with the resolved executable name and the install path as its working directory.
            string remoteLambdaPath = RegistryHelper.GetRemoteLambdaInstallationPath();

            if (remoteLambdaPath != null)
            {
                try
                {
                    ProcessStartInfo startinfo = new ProcessStartInfo
                    {
                        WorkingDirectory = remoteLambdaPath,
                        FileName = NameResolver.VCPExecutableFileName
                    };
                    Process.Start(startinfo);
                }
                catch (Exception e)
                {
                    // A start failure is logged rather than rethrown, so the close path still
                    // reaches the shutdown.
                    AddLoggerMessage("Failed to open Virtual Control Panel.exe with the following reason: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Opens the folder through the shell only when the path is non-empty, the directory exists
        /// and the mode is install, modify or repair. In every other case it does nothing.
        /// </summary>
        private void OpenDocumentsFolder(string documentationPath, EActionMode mode)
        {
            if (!string.IsNullOrEmpty(documentationPath))
            {
                if (Directory.Exists(documentationPath) && (mode == EActionMode.Install || mode == EActionMode.Modify || mode == EActionMode.Repair))
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = documentationPath,
                        UseShellExecute = true,
                        Verb = "open"
                    });
                }
            }
        }

        /// <summary>
        /// Runs on the background thread started by the completion handler. It removes an old USB
        /// version only after an install or upgrade that was neither aborted nor failed, and only
        /// if the detector finds one.
        /// </summary>
        private void CleaningUp(EActionMode mode)
        {
            if (!IsInstallationAbort && !IsInstallationFailed)
            {
                if (mode == EActionMode.Install || mode == EActionMode.Upgrade)
                {
                    if (Bundle.Detector.HasOldUSBVersionInstalled())
                    {
                        Bundle.UninstallOldUSB();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher after cleanup. Post-run options are shown only for packages that
        /// IsPackageInstalled accepts, and ShowElementsAccordingMode may hide them again for the
        /// mode or the result. Bundle.SignalDone is called only after the result title is set and
        /// any awaited child windows have finished. An upgrade re-enables the button that the begin
        /// event disabled. An uninstall that ended cleanly after the third-party window closes
        /// itself through the same path the button uses.
        /// </summary>
        private async void InstallationEnd(IExecutor executor, EActionMode mode)
        {
            if (!IsInstallationAbort && !IsInstallationFailed)
            {
                if (IsPackageInstalled(EPackage.GuidesMSI))
                {
                    OpenDocumentsFolderVisibility = Visibility.Visible;
                }
                if (IsPackageInstalled(EPackage.VirtualControlPanelMsi))
                {
                    InvokeVirtualControlPanelVisibility = Visibility.Visible;
                }
            }

            PublishBringToFrontEvent();
            // The third argument is true when the executor reports any failed package; it turns a
            // success into a partial success.
            await ShowElementsAccordingMode(Bundle.Mode, executor.FinalResult, executor.GetFailedPackages().Any());
            RingProgressVisibility = Visibility.Hidden;
            // The label changes to Finish, but a press still cancels until the job-done event has
            // set IsJobDone.
            ButtonText = CloseTitle;

            Bundle.SignalDone();

            if (mode == EActionMode.Upgrade)
            {
                CloseButtonEnabled = true;
            }
            else if (mode == EActionMode.Uninstall && !IsInstallationAbort && !IsInstallationFailed && IsUserAlreadyAskUninstall3rdParty)
            {
                CloseInstallerExecute(null);
            }
        }

        /// <summary>
        /// Returns null for a mode not listed here; string.Format then renders it as empty text in
        /// the title.
        /// </summary>
        private string GetOperationPrefix(EActionMode mode)
        {
            switch (mode)
            {
                case EActionMode.Install: return InstallationPrefix;
                case EActionMode.Modify: return ModificationPrefix;
                case EActionMode.Repair: return RepairPrefix;
                case EActionMode.Upgrade: return UpgradePrefix;
                case EActionMode.Uninstall: return UninstallationPrefix;
                default: return null;
            }
        }

        /// <summary>
        /// Only Succeeded and Failed set a suffix. Any other result keeps it empty and leaves
        /// progress as it was, so the title is just the prefix and a trailing space. For example,
        /// Install with Succeeded and some failed packages gives "Installation was partially
        /// successful" and opens the failure summary window.
        /// </summary>
        private async Task ShowElementsAccordingMode(EActionMode mode, EResult result, bool ThereWasFailedPackages)
        {
            string operation = GetOperationPrefix(mode);
            string resultPrefix = string.Empty;

            if (result == EResult.Succeeded)
            {
                if (ThereWasFailedPackages)
                {
                    resultPrefix = PartiallySuccessfulSuffix;
                }
                else
                {
                    resultPrefix = CompletedSuccessfullySuffix;
                }

                // For upgrade and uninstall, this hides both options that InstallationEnd may just
                // have made visible.
                EnableSelectionOptions(mode);

                if (mode == EActionMode.Uninstall)
                {
                    await AskUserUninstall3rdParty();
                }

                else
                {
                    await ShowFailedPackagesIfAny();
                }

                // Set only after the awaited windows are done, so both bars reach full once any
                // follow-up window has finished.
                PackageProgress = FullProgress;
                InstallationProgress = FullProgress;

            }
            else if (result == EResult.Failed)
            {
                // On failure, both bars drop to zero and both post-run options are hidden,
                // whatever InstallationEnd chose.
                resultPrefix = FailedSuffix;
                PackageProgress = EmptyProgress;
                InstallationProgress = EmptyProgress;
                OpenDocumentsFolderVisibility = Visibility.Collapsed;
                InvokeVirtualControlPanelVisibility = Visibility.Collapsed;
            }

            InstallationStatusComplete = GetResultTitle(operation, resultPrefix);
        }

        /// <summary>
        /// Install, modify and repair keep the visibility that InstallationEnd already chose.
        /// </summary>
        private void EnableSelectionOptions(EActionMode mode)
        {
            switch (mode)
            {
                case EActionMode.Upgrade:
                    OpenDocumentsFolderVisibility = Visibility.Collapsed;
                    InvokeVirtualControlPanelVisibility = Visibility.Collapsed;
                    break;

                case EActionMode.Uninstall:
                    OpenDocumentsFolderVisibility = Visibility.Collapsed;
                    InvokeVirtualControlPanelVisibility = Visibility.Collapsed;
                    break;
            }
        }


        /// <summary>
        /// Decides whether a package is present after the run. A failed execution result returns
        /// false, and so does a package missing from the plan. A planned install, modify, repair or
        /// upgrade returns true. A planned None falls back to the detector's current state and
        /// accepts Installed or NewerInstalled; any other action returns false. For example, a
        /// package planned None whose state is NewerInstalled counts as installed.
        /// </summary>
        private bool IsPackageInstalled(EPackage packageType)
        {
            IExecutedPackage executedPackage;
            if (ExecutedPackages.TryGetValue(packageType, out executedPackage))
            {
                if (executedPackage.Result == EResult.Failed)
                {
                    return false;
                }
            }

            if (!PlannedPackages.ContainsKey(packageType))
            {
                return false;
            }

            EPlanningAction plannedAction = PlannedPackages[packageType].Action;

            switch (plannedAction)
            {
                case EPlanningAction.Install: return true;
                case EPlanningAction.Modify: return true;
                case EPlanningAction.Repair: return true;
                case EPlanningAction.Upgrade: return true;

                case EPlanningAction.None:
                    EPackageState currentPackageState = Bundle.Detector.GetPackageState(packageType);
                    return currentPackageState == EPackageState.Installed || currentPackageState == EPackageState.NewerInstalled;
            }

            return false;
        }

        private async Task DisplayFailedPackagesSummary()
        {
            InstallationCompleteSummaryView setupSummary = new InstallationCompleteSummaryView();
            await ChildWindowManager.ShowChildWindowAsync((Control)Application.Current.MainWindow, setupSummary, ChildWindowManager.OverlayFillBehavior.FullWindow);
        }

        /// <summary>
        /// Opens the summary window only when the executor reports at least one failed package.
        /// </summary>
        private async Task ShowFailedPackagesIfAny()
        {
            if (Bundle.Executor.GetFailedPackages().Any())
            {
                await DisplayFailedPackagesSummary();
            }
        }

        /// <summary>
        /// The executor and planner handlers attach to the Executor and Planner objects that the
        /// bundle exposes at the moment of subscription.
        /// </summary>
        private void SubscribeEvents(IBundle bundle)
        {
            bundle.InstallationBeginEvent += FireOnInstallationBeginEvent;
            bundle.InstallationCompleteEvent += FireOnInstallationCompleteEvent;
            bundle.BundleErrorEvent += FireOnBundleErrorEvent;
            bundle.StartApplyingEvent += FireOnStartApplyingEvent;
            bundle.JobDoneEvent += FireOnJobDoneEvent;
            bundle.UserCancelEvent += FireOnUserCancelEvent;
            bundle.InstallationFailedEvent += FireOnInstallationFailedEvent;
            bundle.Executor.ExecutePackageEndEvent += FireOnExecutePackageEndEvent;
            bundle.Executor.ExecutePackageStartEvent += FireOnExecutePackageStartEvent;
            bundle.Executor.ExecutePackageProgressChangedEvent += FireOnExecutePackageProgressChangedEvent;
            bundle.Executor.ExecuteOverallProgressChangedEvent += FireOnExecuteOverallProgressChangedEvent;
            bundle.Executor.ExecutedEvent += FireOnExecutedEvent;
            bundle.Planner.PlannedEvent += FireOnPlannedEvent;
        }
        #endregion

        #region Command/Properties

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand CloseInstallerCommand => closeInstallerCommand ?? (closeInstallerCommand = new RelayCommand(CloseInstallerExecute));

        private void CloseInstallerExecute(object param) => RequestClose();

        public string ButtonText
        {
            get { return buttontext; }
            set { buttontext = value; OnPropertyChanged(); }
        }

        public bool CloseButtonEnabled
        {
            get { return closeButtonEnabled; }
            set { closeButtonEnabled = value; OnPropertyChanged(); }
        }

        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; OnPropertyChanged(); }
        }

        public bool IsCancel
        {
            get { return isCancel; }
            set { isCancel = value; OnPropertyChanged(); }
        }

        public Visibility ProgressBarViewVisibility
        {
            get { return progressBarViewVisibility; }
            set { progressBarViewVisibility = value; OnPropertyChanged(); }
        }

        public Visibility RingProgressVisibility
        {
            get { return ringProgressVisibility; }
            set { ringProgressVisibility = value; OnPropertyChanged(); }
        }
        public int InstallationProgress
        {
            get { return installationProgress; }
            set { installationProgress = value; OnPropertyChanged(); }
        }

        public int PackageProgress
        {
            get { return packageProgress; }
            set { packageProgress = value; OnPropertyChanged(); }
        }

        public string PackageName
        {
            get { return packageName; }
            set { packageName = value; OnPropertyChanged(); }
        }

        public string InstallationStatusComplete
        {
            get { return installationStatusComplete; }
            set { installationStatusComplete = value; OnPropertyChanged(); }
        }

        public bool InvokeVirtualControlPanelChecked
        {
            get { return invokeVirtualControlPanelChecked; }
            set { invokeVirtualControlPanelChecked = value; OnPropertyChanged(); }
        }

        public Visibility InvokeVirtualControlPanelVisibility
        {
            get { return invokeVirtualControlPanelVisibility; }
            set { invokeVirtualControlPanelVisibility = value; OnPropertyChanged(); }
        }

        public bool OpenDocumentsFolderChecked
        {
            get { return openShortcutsFolderChecked; }
            set { openShortcutsFolderChecked = value; OnPropertyChanged(); }
        }

        public Visibility OpenDocumentsFolderVisibility
        {
            get { return openDocumentsFolderVisibility; }
            set { openDocumentsFolderVisibility = value; OnPropertyChanged(); }
        }
        #endregion

        #region Section Helpers

        /// <summary>
        /// Publishes the bring-to-front event directly. The finish-button focus event is published
        /// through the dispatcher.
        /// </summary>
        private void PublishBringToFrontEvent()
        {
            EventsManager.Instance.eventHanlder.GetEvent<BringToFrontEvent>().Publish(true);
            SynchronizeDispatcher.InvokeDispatcher(() => { EventsManager.Instance.eventHanlder.GetEvent<SetFinishButtonFocusEvent>().Publish(true); });
        }

        #endregion

        #region Installer Events

        private void FireOnBundleErrorEvent(BundleErrorEventArgs e)
        {
            // Empty messages are ignored, so no blank error dialog appears.
            if (!string.IsNullOrEmpty(e.Message))
            {
                NotifyDialogErrorMessage(e.Message);
            }
        }

        private void FireOnExecuteOverallProgressChangedEvent(ExecuteOverallProgressChangedEventArgs executeOverallProgressChangedEvent)
        {
            InstallationProgress = executeOverallProgressChangedEvent.OverallProgress;
        }

        private void FireOnExecutePackageProgressChangedEvent(ExecutePackageProgressChangedEventArgs executePackageProgressChangedEvent)
        {
            PackageProgress = executePackageProgressChangedEvent.Progress;
        }

        private void FireOnExecutePackageStartEvent(ExecutePackageStartEventArgs executePackageStartEvent)
        {
            EPackage currentPackage = executePackageStartEvent.PackageType;
            PackageName = UIHelper.ItemPresentNameResolver(currentPackage);

            // Outside an uninstall, the conflict validation package shows a waiting message. The
            // package end event clears that message again.
            if (Bundle.Mode != EActionMode.Uninstall && currentPackage == EPackage.Conflict3rdPartyValidation)
            {
                InstallationStatusComplete = "Waiting for user to apply changes to " + PackageName + ".";
            }
        }

        private void FireOnExecutePackageEndEvent(ExecutePackageEndEventArgs executePackageEndEvent)
        {
            InstallationStatusComplete = string.Empty;
        }

        private void FireOnInstallationCompleteEvent(InstallationCompleteEventArgs installationCompleteEvent)
        {
            // With a closing request pending, shutdown is requested first, and the completion work
            // below is still started afterwards.
            if (CloseImmediatelyOnFinish)
            {
                ShutdownApplication();
            }

            // Cleanup, which can run an uninstall, runs on a new thread. InstallationEnd is queued
            // asynchronously to the dispatcher only after cleanup returns.
            new Thread(() =>
            {
                CleaningUp(Bundle.Mode);
                SynchronizeDispatcher.BeginInvokeDispatcher(() =>
                {
                    InstallationEnd(Bundle.Executor, Bundle.Mode);
                });
            }).Start();
        }

        private void FireOnInstallationBeginEvent(InstallationBeginEventArgs e)
        {
            RingProgressVisibility = Visibility.Visible;

            // During an upgrade, the button stays disabled until InstallationEnd enables it again.
            if(e.Mode == EActionMode.Upgrade)
            {
                CloseButtonEnabled = false;
            }
        }

        private void FireOnInstallationFailedEvent(InstallationFailedEventArgs e)
        {
            IsInstallationFailed = true;
        }

        private void FireOnUserCancelEvent(UserCancelEventArgs e)
        {
            IsInstallationAbort = true;
        }

        private void FireOnJobDoneEvent(JobDoneEventArgs e)
        {
            IsJobDone = true;
        }

        private void FireOnPlannedEvent(PlannedEventArgs e)
        {
            // A failed plan clears the cached map instead of keeping an earlier one.
            if (e.Succeeded)
            {
                PlannedPackages = e.PlannedPackages;
            }

            else
            {
                PlannedPackages = null;
            }
        }

        private void FireOnExecutedEvent(ExecutedEventArgs e)
        {
            ExecutedPackages = e.ExecutedPackages;
        }

        private void FireOnStartApplyingEvent(StartApplyingEventArgs e)
        {
            ProgressBarViewVisibility = Visibility.Visible;
        }

        /// <summary>
        /// On a closing request, marks that completion should shut the application down and shows a
        /// wait message through the dispatcher.
        /// </summary>
        protected override void FireOnClosingEvent(bool IsClosing)
        {
            if (IsClosing)
            {
                CloseImmediatelyOnFinish = true;

                SynchronizeDispatcher.InvokeDispatcher(() =>
                {
                    NotifyDialogProgressMessage("Finishing up...", "Please wait until the PRIROVEX-Lambda Ltd. Package Manager has finished applying changes to your computer.");
                });
            }
        }
        #endregion
    }
}
