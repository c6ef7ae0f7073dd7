/*
 * Backs the window that lets the user pick extra components to uninstall. At construction it
 * resolves its own IBundle, asks the detector once whether WinPcap and the IVI shared component
 * are installed, and shows a checkbox only for those found. Finish uninstalls each ticked and
 * installed component, WinPcap first, then closes the window, at most once per instance.
 */
using PackageManager.Installer.Bundles;
using System.Windows;
using System.Windows.Input;
using PackageManager.GUI.ViewModels.Base;
using System.Threading;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.ExeUninstallSeleciton
{
    internal class ExeUninstallSelecitonViewModel : SubWindowBaseVM
    {
        private readonly Mutex AccessSynchronizeMutex = new Mutex();
        private IBundle Bundle;
        private readonly bool IsIVISharedComponentPcapInstalled;
        private readonly bool IsWinPcapInstalled;
        private bool IsFirstAccess;

        private Visibility selectIVISharedComponentVisibility;
        private Visibility selectWinpcapVisibility;
        private bool isUserSelectWinpcap;
        private bool isUserSelectIVISharedComponent;
        private ICommand finishCommand;

        public ExeUninstallSelecitonViewModel()
        {
            Bundle = ContainerManager.Resolve<IBundle>();

            IsUserSelectIVISharedComponent = false;
            IsUserSelectWinpcap = false;

            // Both installed states are read only here and kept in readonly fields, so
            // FinishExecute does not see a change made after the window opens.
            IsIVISharedComponentPcapInstalled = Bundle.Detector.IsIVISharedComponentInstalled();
            IsWinPcapInstalled = Bundle.Detector.IsWinpcapInstalled();

            SelectWinpcapVisibility = IsWinPcapInstalled ?
                Visibility.Visible
                : Visibility.Collapsed;


            SelectIVISharedComponentVisibility = IsIVISharedComponentPcapInstalled ?
                Visibility.Visible
                : Visibility.Collapsed;
            IsFirstAccess = true;
        }

        /// <summary>
        /// Returns true on the first call only. The mutex makes the check and the reset of
        /// IsFirstAccess one step, so two calls can never both return true.
        /// </summary>
        private bool AccessOneTime()
        {
            AccessSynchronizeMutex.WaitOne();

            bool isValid;
            if (IsFirstAccess)
            {
                IsFirstAccess = false;
                isValid = true;
            }
            else
            {
                isValid = false;
            }

            AccessSynchronizeMutex.ReleaseMutex();

            return isValid;
        }
        public Visibility SelectIVISharedComponentVisibility
        {
            get { return selectIVISharedComponentVisibility; }
            set { selectIVISharedComponentVisibility = value; OnPropertyChanged("SelectIVISharedComponentVisibility"); }
        }

        public Visibility SelectWinpcapVisibility
        {
            get { return selectWinpcapVisibility; }
            set { selectWinpcapVisibility = value; OnPropertyChanged("SelectWinpcapVisibility"); }
        }


        public bool IsUserSelectWinpcap
        {
            get { return isUserSelectWinpcap; }
            set { isUserSelectWinpcap = value; OnPropertyChanged("IsUserSelectWinpcap"); }
        }

        public bool IsUserSelectIVISharedComponent
        {
            get { return isUserSelectIVISharedComponent; }
            set { isUserSelectIVISharedComponent = value; OnPropertyChanged("IsUserSelectIVISharedComponent"); }
        }

        public ICommand FinishCommand
        {
            get
            {
                if (finishCommand == null)
                {
                    finishCommand = new RelayCommand(FinishExecute);
                }
                return finishCommand;
            }
        }
        private void FinishExecute(object e)
        {
            // A repeated Finish, such as a double click, gets false here and does nothing, so no
            // component is uninstalled twice.
            if (AccessOneTime())
            {
                if (IsUserSelectWinpcap && IsWinPcapInstalled)
                {
                    Bundle.UninstallWinpcap();
                }

                // Example: with only WinPcap installed and both boxes ticked, only
                // Bundle.UninstallWinpcap runs, because the IVI checkbox is collapsed and its
                // installed flag is false.
                if (IsUserSelectIVISharedComponent && IsIVISharedComponentPcapInstalled)
                {
                    Bundle.UninstallIVISharedComponent();
                }

                CloseWindow();
            }
        }
    }
}
