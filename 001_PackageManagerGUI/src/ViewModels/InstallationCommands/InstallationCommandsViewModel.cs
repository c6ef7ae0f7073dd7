/*
 * Backs the installer's main command bar: Install or Modify, Repair, Uninstall, Cancel and the
 * three installation-option radio buttons. Whether a product is already present is read once from
 * the bundle detector, and that fixes which actions are offered. Each button first passes through
 * TryGetAccess, a 500 ms debounce shared by all buttons, and then hands the chosen action mode to
 * Bundle.Plan. Radio button changes go to the injected planner, whose
 * InstallationOptionChangedEvent makes all three radio properties refresh together. A user-cancel
 * event from the bundle turns the Cancel command off.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PackageManager.GUI.Helpers;
using PackageManager.GUI.ViewModels.Base;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Helpers;
using PackageManager.Installer.Models;
using PackageManager.Installer.Planners;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.InstallationCommands
{
    class InstallationCommandsViewModel : ConstantBaseViewModel
    {
        #region Constructor
        public InstallationCommandsViewModel(IPlanner planner)
        {
            Planner = planner;
            Bundle.UserCancelEvent += FireOnUserCancelEvent;
            SubscribeEvents();
            InitialClass();
            // Buttons start enabled; TryGetAccess turns this off for 500 ms after each accepted
            // click.
            IsButtonsEnabled = true;
            accessSynchronizeMutex = new Mutex();
            // IsPresented is fixed at construction from the detector state; anything but NotPresented
            // counts as present, which decides Install versus Modify and enables Repair and
            // Uninstall.
            if (Bundle.Detector.State == EState.NotPresented)
            {
                IsPresented = false;
            }
            else
            {
                IsPresented = true;
            }
        }
        #endregion
        #region Member
        private PackageManager.Installer.Planners.IPlanner Planner;
        /// <summary>
        /// Debounce flag, read and written only while accessSynchronizeMutex is held, both by the
        /// click path and by the background re-enable thread in TryGetAccess.
        /// </summary>
        private bool IsButtonsEnabled;
        private Mutex accessSynchronizeMutex = new Mutex();
        private readonly bool IsPresented;
        private bool IsUserCancelled;
        private const string InstallModifyButtonName = "Install/Modify";
        private const string InstallButtonName = "Install";
        private string installModifyButtonText;
        private bool selectionFeatureModeEnabled;
        #endregion

        #region Properties
        public string InstallModifyButtonText
        {
            get
            {
                return installModifyButtonText;
            }
            set
            {
                installModifyButtonText = value;
                OnPropertyChanged("InstallModifyButtonText");
            }
        }

        public bool SelectionFeatureModeEnabled
        {
            get
            {
                return selectionFeatureModeEnabled;
            }
            set
            {
                selectionFeatureModeEnabled = value;
                OnPropertyChanged("SelectionFeatureModeEnabled");
            }
        }

        /// <summary>
        /// Visible only when the detector found no present installation; as IsPresented is
        /// readonly, this never changes and raises no change notification.
        /// </summary>
        public bool SelectInstallationVisibility
        {
            get { return !IsPresented; }
        }

        #endregion
        #region radioButton
        public bool StandardInstallationIsSelected
        {
            get
            {
                return Bundle.Planner.Option == EInstallationOption.Standard;
            }
            set
            {
                // Only a true assignment requests the option; a false one, as when a radio button
                // is cleared, is ignored, and the getter keeps reporting the planner's current
                // option.
                if (value == true)
                {
                    RequestInstallationOption(EInstallationOption.Standard);
                }
                OnPropertyChanged("StandardInstallationIsSelected");
            }
        }

        public bool CustomInstallationIsSelected
        {
            get
            {
                return Bundle.Planner.Option == EInstallationOption.Custom;
            }
            set
            {
                if (value == true)
                {
                    RequestInstallationOption(EInstallationOption.Custom);
                }
                OnPropertyChanged("CustomInstallationIsSelected");
            }
        }

        public bool FullInstallationIsSelected
        {
            get
            {
                return Bundle.Planner.Option == EInstallationOption.Full;
            }
            set
            {
                if (value == true)
                {
                    RequestInstallationOption(EInstallationOption.Full);
                }
                OnPropertyChanged("FullInstallationIsSelected");
            }
        }

        #endregion
        #region Button

        public ICommand installCommand;
        public ICommand InstallCommand
        {
            get
            {
                if (installCommand == null)
                {
                    installCommand = new RelayCommand(InstallExecute);
                }
                return installCommand;
                }
            }

        private void InstallExecute(object e)
        {
            if (TryGetAccess())
            {
                // A present installation plans Modify and an absent one plans Install; as
                // IsPresented is a plain bool, the two branches cover every case.
                if (IsPresented == false)
                {
                    Plan(EActionMode.Install);
                }
                else if (IsPresented == true)
                {
                    Plan(EActionMode.Modify);
                }
            }
        }

        public ICommand repairCommand;
        public ICommand RepairCommand
        {
            get
            {
                if (repairCommand == null)
                {
                    repairCommand = new RelayCommand(RepairCommandExecute, RepairCommandCanExecute);
                }
                return repairCommand;
            }
        }

        private void RepairCommandExecute(object e)
        {
            if (TryGetAccess())
            {
                Plan(EActionMode.Repair);
            }
        }
        /// <summary>
        /// Repair and Uninstall stay disabled for the view model's whole lifetime when nothing was
        /// present at construction, since IsPresented cannot change.
        /// </summary>
        private bool RepairCommandCanExecute(object e)
        {
            return IsPresented;
        }

        public ICommand uninstallCommand;
        public ICommand UninstallCommand
        {
            get
            {
                if (uninstallCommand == null)
                {
                    uninstallCommand = new RelayCommand(UninstallExecute, UninstallCanExecute);
                }
                return uninstallCommand;
            }
        }

        private void UninstallExecute(object e)
        {
            if (TryGetAccess())
            {
                Plan(EActionMode.Uninstall);
            }
        }
        private bool UninstallCanExecute(object e)
        {
            return IsPresented;
        }

        public ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(CancelExecute, CancelCanExecute);
                }
                return cancelCommand;
            }
        }
        private async void CancelExecute(object e)
        {
            if (TryGetAccess())
            {
                // While the executor runs, Cancel asks the bundle to stop with the installer named
                // as the canceller; otherwise it asks the user whether to quit.
                if (Bundle.Executor.IsExecuting == true)
                {
                    Bundle.Cancel(ECanceledBy.Installer);
                }
                else
                {
                    bool quit = await NotifyDialogMessageCustomAsync(CommonMessages.QuitInstallerMessage,
                        CommonMessages.QuitInstallerMakeDecisionMessage,
                        CommonMessages.YesTitle,
                        CommonMessages.NoTitle);

                    if (quit == true)
                    {
                        // ShutdownApplication runs first, before Application.Current.Shutdown ends
                        // the WPF application.
                        ShutdownApplication();
                        System.Windows.Application.Current.Shutdown();
                    }
                }
            }
        }

        /// <summary>
        /// Turns false once the bundle raises UserCancelEvent and stays false; only that handler
        /// sets IsUserCancelled to true, and only InitialClass resets it.
        /// </summary>
        private bool CancelCanExecute(object e)
        {
            return !IsUserCancelled;
        }

        private void RequestInstallationOption(EInstallationOption option)
        {
            Planner.RequestInstallationOption(option);
        }

        /// <summary>
        /// Debounces every button: the first call takes the flag and returns true, and a new thread
        /// waits 500 ms before setting it back, so any call inside that window returns false.
        /// Example: clicks at 0 ms and 300 ms give true then false, and a click at 600 ms gives
        /// true again. The mutex makes the check-and-clear atomic against the re-enable thread.
        /// </summary>
        private bool TryGetAccess()
        {
            bool TryGetAccess = false;
            accessSynchronizeMutex.WaitOne();
            if (IsButtonsEnabled == true)
            {
                IsButtonsEnabled = false;
                new Thread(async () =>
                {
                    await Task.Delay(500);
                    accessSynchronizeMutex.WaitOne();
                    IsButtonsEnabled = true;
                    accessSynchronizeMutex.ReleaseMutex();
                }).Start();
                TryGetAccess = true;
            }
            else { TryGetAccess = false; }
            accessSynchronizeMutex.ReleaseMutex();
            return TryGetAccess;
        }

        private void Plan(EActionMode mode)
        {
            // Planning is requested from the bundle, not from the injected Planner field that
            // receives option changes.
            Bundle.Plan(mode);
        }

        #endregion
        #region private

        /// <summary>
        /// An existing, newer or partial install turns off feature selection and shows
        /// "Install/Modify"; only NotPresented allows selection and shows "Install".
        /// </summary>
        private void InitialClass()
        {
            // Default for states not tested below: selection stays enabled and the button text is
            // left unset.
            SelectionFeatureModeEnabled = true;
            EState State = Bundle.Detector.State;
            if (State == EState.Installed || State == EState.HigherInstalled || State == EState.LowerInstalled)
            {
                InstallModifyButtonText = InstallModifyButtonName;
                SelectionFeatureModeEnabled = false;
            }
            else if (State == EState.NotPresented)
            {
                InstallModifyButtonText = InstallButtonName;
                SelectionFeatureModeEnabled = true;
            }

            // Clears the cancel flag so the Cancel command starts enabled.
            IsUserCancelled = false;
        }
        private void SubscribeEvents()
        {
            Planner.InstallationOptionChangedEvent += FireOnInstallationOptionChangedEvent;
        }

        private void FireOnInstallationOptionChangedEvent(InstallationOptionChangedEventArgs e)
        {
            UpdateInstallationOption();
        }

        private void FireOnUserCancelEvent(UserCancelEventArgs e)
        {
            IsUserCancelled = true;
        }

        /// <summary>
        /// All three radio properties are raised because one option change moves the checked state
        /// of two of them; the getters read the new option from Bundle.Planner.
        /// </summary>
        private void UpdateInstallationOption()
        {
            OnPropertyChanged("CustomInstallationIsSelected");
            OnPropertyChanged("FullInstallationIsSelected");
            OnPropertyChanged("StandardInstallationIsSelected");
        }

        #endregion
    }
}
