using System.ComponentModel;
using System.Linq;
using System.Windows;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.Events;
using PackageManager.GUI.Events.EventAggregator;
using PackageManager.GUI.Helpers;
using PackageManager.GUI.Models;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.GUI.ViewModels.Eula;
using PackageManager.GUI.ViewModels.InstallationSummary;
using PackageManager.GUI.ViewModels.OpenedFenleVikProcesses;
using PackageManager.GUI.Views.Eula;
using PackageManager.GUI.Views.InstallationSummary;
using PackageManager.GUI.Views.OpenedFenleVikProcesses;
using System;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.UI;

namespace PackageManager.GUI.ViewModels.Workspace;

/// <summary>
/// Main window view model. It runs the version checks when the window is shown, gates each planned
/// action behind the user approvals, and confirms with the user before closing.
/// </summary>
internal class WorkspaceViewModel : ConstantBaseViewModel
{
    #region Messages
    private const string UserMessageSelectAtLeastOne = "Please select at least one package.";
    #endregion



    #region properties
    private bool workspaceIsEnabled;
    public bool WorkspaceIsEnabled
    {
        get { return workspaceIsEnabled; }
        set { workspaceIsEnabled = value; OnPropertyChanged(nameof(WorkspaceIsEnabled)); }
    }

    private int blurEffectRadius;
    public int BlurEffectRadius
    {
        get { return blurEffectRadius; }
        set { blurEffectRadius = value; OnPropertyChanged(nameof(BlurEffectRadius)); }
    }
    private bool progressBarBackroundEnable;
    public bool ProgressBarBackroundEnable
    {
        get { return progressBarBackroundEnable; }
        set { progressBarBackroundEnable = value; OnPropertyChanged(nameof(ProgressBarBackroundEnable)); }
    }

    private string? installationPath;
    public string? InstallationPath
    {
        get { return installationPath; }
        set { installationPath = value; OnPropertyChanged(nameof(InstallationPath)); }
    }

    private Visibility progressBarViewVisibility;
    // Presence or absence of the ProgressBar's screen 
    // (the screen that shows the progressbar and allows you to cancel the installation)
    public Visibility ProgressBarViewVisibility
    {
        get { return progressBarViewVisibility; }
        set { progressBarViewVisibility = value; OnPropertyChanged(nameof(ProgressBarViewVisibility)); }
    }

    private int blurScreen;
    public int BlurScreen
    {
        get { return blurScreen; }
        set { blurScreen = value; OnPropertyChanged(nameof(BlurScreen)); }
    }
    #endregion

    #region flags
    bool ShutDown;
    #endregion

    #region constructor
    /// <summary>
    /// Planning results arrive through PlannedEvent and are handled in FireOnPlannedEvent.
    /// </summary>
    public WorkspaceViewModel(Installer.Planners.IPlanner planner)
    {
        planner.PlannedEvent += FireOnPlannedEvent;

    }
    #endregion

    /// <summary>
    /// Initialize window by subscribing action events into the
    /// corresponding MainWindow's events
    /// </summary>
    /// <param name="mainWindow">MainWindow interface</param>
    public void InitializeWindow(IMainWindow mainWindow)
    {
        // Closing is subscribed so that OnClosing can cancel the close and ask the user first.
        mainWindow.Closing += OnClosing;

        mainWindow.ShowWindowEvent += FireOnShowWindowEvent;
    }

    /// <summary>
    /// Check whether the user accept the following restrictions:
    /// 1-Installation's summary
    /// 2-EULA
    /// </summary>
    /// <param name="action">User elected action</param>
    /// <returns>True if all restrictions are certainly approved,false otherwise.</returns>
    private async Task<bool> IsUserAcceptAllRestrictions(Installer.Enums.EActionMode action)
    {
        // The order matters: summary, then EULA, then the running tools. The first refusal stops
        // the chain, so no later dialog is shown.
        if (!await IsSummaryApproved(action))
        {
            return false;
        }
        if (!await IsEULAApproved(action))
        {
            return false;
        }
        if (!await IsVCPProcessesClosed())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Check whether the current user has been approved the installation's summary
    /// the summary is a page that the user will see it in the installation(Install or modify),
    /// uninstall and upgrade operations
    /// </summary>
    /// <param name="action">User elected action</param>
    /// <returns>
    /// True if the user has been approved the installation's summary,false otherwise
    /// </returns>
    private async Task<bool> IsSummaryApproved(Installer.Enums.EActionMode action)
    {
        // Repair gets a confirmation dialog instead of the summary, Uninstall needs no approval,
        // and any other mode throws.
        if (action == Installer.Enums.EActionMode.Install || action == Installer.Enums.EActionMode.Modify || action == Installer.Enums.EActionMode.Upgrade)
        {
            return await DisplayUserApproveInstallationSummary(action);
        }
        else if (action == Installer.Enums.EActionMode.Repair)
        {
            return await NotifyDialogMessageCustomAsync("Repair Mode",
                "All installed packages will be reinstalled.\n" +
                "Note: (De)selecting packages does not affect this operation.",
                "Accept", "Cancel", MessageDialogResult.Negative);
        }
        else if(action == Installer.Enums.EActionMode.Uninstall)
        {
            return true;
        }

        throw new Exception("Unknown action mode state");
    }

    private async Task<bool> DisplayUserApproveInstallationSummary(Installer.Enums.EActionMode action)
    {
        // An upgrade with no packages to upgrade skips the summary and counts as approved.
        if(action == Installer.Enums.EActionMode.Upgrade && Bundle.Detector.UpgradePackagesCount() == 0)
        {
            return true;
        }
        var installationSummaryWindow = new InstallationSummaryView();
        var vm = installationSummaryWindow.DataContext as InstallationSummaryViewModel;
        // An empty selection is refused before the dialog opens.
        if (vm!.IsEmpty())
        {
            NotifyDialogErrorMessage(UserMessageSelectAtLeastOne);
            return false;
        }
        // The await returns only when the child window closes, so InstallationAccepted holds the
        // user's final choice.
        await ChildWindowManager.ShowChildWindowAsync((MetroWindow)Application.Current.MainWindow,
            installationSummaryWindow, 
            ChildWindowManager.OverlayFillBehavior.FullWindow);

        return vm.InstallationAccepted;
    }

    /// <summary>
    /// Check whether the end user accepted the EULA document.
    /// </summary>
    /// <param name="action">User elected action</param>
    /// <returns>
    /// True if the end user accepted the EULA document,false otherwise.
    /// </returns>
    private async Task<bool> IsEULAApproved(Installer.Enums.EActionMode action)
    {
        if (action == Installer.Enums.EActionMode.Install || action == Installer.Enums.EActionMode.Modify ||
            action == Installer.Enums.EActionMode.Upgrade)
        {
            return await DisplayEULA();
        }
        else if (action == Installer.Enums.EActionMode.Repair || action == Installer.Enums.EActionMode.Uninstall)
        {
            return true;
        }

        throw new Exception("Unknown action mode state");
    }

    private async Task<bool> IsVCPProcessesClosed()
    {
        return !await DisplayAndWaitVCPProcessesClosed();
    }

    /// <summary>
    /// Load and display the Eula
    /// </summary>
    private async Task<bool> DisplayEULA()
    {
        var eulaWindow = CreateEULA();


        // A null view means the constructor threw; this counts as refusal, so nothing is executed.
        if (eulaWindow == null)
        {
            AddLoggerMessage("Failed to create the EULA view. We already see that happen,may happen because of the rich text box modules of Windows.");
            return false;
        }
        await ChildWindowManager.ShowChildWindowAsync((MetroWindow)Application.Current.MainWindow, eulaWindow, ChildWindowManager.OverlayFillBehavior.FullWindow);
        return (eulaWindow.DataContext as EulaViewModel).UserAcceptEULA;
        
    }

    private EulaView CreateEULA()
    {
        try
        {
            return new EulaView();
        }
        catch (Exception e)
        {
            AddLoggerMessage(e.Message);
            return null;
        }
    }

    private async Task<bool> DisplayAndWaitVCPProcessesClosed()
    {
        // The dialog is shown only while at least one such process is running.
        if (VCPDetector.GetAllOPenedVCPProcesses().Any())
        {
            var openedFenleVikProcessesView = new OpenedFenleVikProcessesView();
            await ChildWindowManager.ShowChildWindowAsync((MetroWindow)Application.Current.MainWindow,
                openedFenleVikProcessesView, ChildWindowManager.OverlayFillBehavior.FullWindow);

            return !(openedFenleVikProcessesView.DataContext as OpenedFenleVikProcessesViewModel).IsAllVCPProcessesClosed;
        }
        return false;
    }
    #region Methods
    /// <summary>
    /// Initialize the current class properties
    /// </summary>
    private void InitializaClass()
    {
        // With ShutDown false, the next close request is cancelled and the user is asked to
        // confirm.
        ShutDown = false;
        BlurEffectRadius = 0;
        ProgressBarBackroundEnable = true;
    }

    /// <summary>
    /// Validate the current version against the installed bundle.
    /// The editions of the software (Shown by its version) should
    /// be checked for possible upgrade/downgrade or auto uninstallation
    /// and notify the end user.
    /// </summary>
    private async void VersionValidation()
    {
        // Downgrade detection
        if (Bundle.Detector.IsDowngrade())
        {
            // On a downgrade the application always shuts down, after optionally launching the
            // newer installed version.
            AddLoggerMessage("A newer version of the TDK-LAMBDA Ltd. Package Manager is already installed.");

            var message = $"You are currently running version v{Bundle.Detector.CurrentBundleVersion} " +
                $"of the TDK-Lambda Ltd. Package Manager. " +
                $"A newer version (v{Bundle.Detector.InstalledBundleVersion}) " +
                $"is already installed on your computer. " +
                $"Would you like to launch the newer version now?";

            var descition = await NotifyDialogMessageCustomAsync("Newer version already installed",
                message, "Yes", "No", MessageDialogResult.Negative);
            if (descition)
            {
                Bundle.LaunchFromSystem();
            }
            ShutdownApplication();
            // The return skips LoadingDelay(false), so the workspace stays disabled while shutting
            // down.
            return;
        }
        // Upgrade detection
        else if (Bundle.Detector.IsUpgrade())
        {
            var message = "The TDK-Lambda Ltd. " +
                "Package Manager needs to be upgraded. " +
                "Click Accept to upgrade or Decline to exit.";

            if (await NotifyDialogMessageCustomAsync("Upgrade is required",
                message, "Accept", "Decline", MessageDialogResult.Negative))
            {
                // The planning result comes back through FireOnPlannedEvent, which shuts down if
                // the upgrade is not executed.
                Bundle.Plan(Installer.Enums.EActionMode.Upgrade);
            }
            else
            {
                ShutdownApplication();
            }
        }


        // This is reached with no version change and after an upgrade is planned or declined; only
        // the downgrade path returns early.
        LoadingDelay(false); // Finished Initialization
    }


    /// <summary>
    /// Start up installer application initialization
    /// by reseting internal variables.
    /// </summary>
    private void InitializeInstaller()
    {
        InitializaClass();
        LoadingDelay(true); // Start Initialization
    }

    /// <summary>
    /// true shows the progress overlay with a blur of 10 and disables the workspace; false reverses
    /// all three.
    /// </summary>
    private void LoadingDelay(bool IsDelayed)
    {
        if (IsDelayed)
        {
            ProgressBarViewVisibility = Visibility.Visible;
            BlurScreen = 10;
        }
        else
        {
            ProgressBarViewVisibility = Visibility.Collapsed;
            BlurScreen = 0;
        }

        // The workspace enable state is the opposite of 
        // the delaying state
        WorkspaceIsEnabled = !IsDelayed;

    }

    private void FireOnPlannedEvent(Installer.Events.PlannedEventArgs e)
    {
        // Marshals to the UI thread, where the dialogs and the bound properties must be touched.
        SynchronizeDispatcher.InvokeDispatcher(async () =>
        {
            var action = e.Action;
            if (e.Succeeded)
            {
                // The background is blurred while the approval dialogs are up, and restored below
                // if any of them is refused.
                ProgressBarBackroundEnable = false;
                BlurEffectRadius = 10;

                if (await IsUserAcceptAllRestrictions(e.Action))
                {
                    // The return skips the upgrade shutdown below once execution has started.
                    Bundle.Execute();
                    return;
                }
                else
                {
                    ProgressBarBackroundEnable = true;
                    BlurEffectRadius = 0;
                }

            }

            // An upgrade that failed to plan or was refused ends the application.
            if (action == Installer.Enums.EActionMode.Upgrade)
                ShutdownApplication();
        });
    }

    /// <summary>
    /// Checking before closing, During executing state,
    /// the closing action is handled by the execution event's handler
    /// see Bundle.Executor and Bundle.Events types to take a look
    /// how this event is handled.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void OnClosing(object? sender, CancelEventArgs e)
    {
        if (e.Cancel)
        {
            // It is already handled bt something else
            return;
        }

        // Cancel it first
        e.Cancel = !ShutDown;
        // ShutDown true means the user has already confirmed, so the close proceeds.
        if (e.Cancel is false)
            return;

        // e.Cancel has to be set before this await, because the window reads it as soon as the
        // handler yields.
        ShutDown = await NotifyDialogMessageCustomAsync(
            CommonMessages.QuitInstallerMessage,
            CommonMessages.QuitInstallerMakeDecisionMessage, 
            CommonMessages.YesTitle,
            CommonMessages.NoTitle,
            MessageDialogResult.Negative);
        if (ShutDown)
        {
            // During execution the close stays cancelled and OnClosingEvent is published for the
            // execution handler. ShutDown is reset so that the next close asks again.
            if (Bundle.Executor.IsExecuting is false)
            {
                ShutdownApplication();
            }
            else
            {
                ShutDown = false;
                EventsManager.Instance.eventHanlder.GetEvent<OnClosingEvent>().Publish(true);
            }
        }
    }

    private void FireOnShowWindowEvent(ShowWindowEventArgs e)
    {
        // The checks are queued rather than run inline, so the show handler returns before the
        // version dialogs start.
        SynchronizeDispatcher.BeginInvokeDispatcher(() => {
            VersionValidation();
        });
    }
    #endregion


    #region IBaseViewModel impl
    public override async Task InitializeViewModel()
    {
        base.InitializeViewModel();

        // The window starts in the loading state; VersionValidation clears it once the window has
        // been shown.
        InitializeInstaller();
    }
    #endregion
}
