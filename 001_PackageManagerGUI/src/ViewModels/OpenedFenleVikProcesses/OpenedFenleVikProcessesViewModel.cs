/*
 * Shows the running processes that VCPDetector reports and closes itself once none remain, or when
 * the user confirms cancelling. A threading timer polls every three seconds off the UI thread.
 * Each tick disposes its timer and creates a fresh one, so ticks never overlap, and UI updates are
 * marshalled through SynchronizeDispatcher. After closing, IsAllVCPProcessesClosed tells whether
 * the window closed because the processes were gone (true) or because the user cancelled (false).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.Models;
using PackageManager.GUI.ViewModels.Base;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using PackageManager.GUI.Views.CancelInstallation;
using PackageManager.GUI.ViewModels.CancelInstallation;
using System.Linq;
using System;
using System.Diagnostics;

namespace PackageManager.GUI.ViewModels.OpenedFenleVikProcesses
{
    class OpenedFenleVikProcessesViewModel : SubWindowBaseVM
    {
        #region Members

        private bool IsUserCanceled = false;
        public bool IsAllVCPProcessesClosed = false;
        private int TimerInterval = 3000;
        private Timer timer = null;
        private Mutex _mutext = null;
        private bool IsCancelOpened = false;
        private Mutex isCancelOpenedMutex = null;
        private ObservableCollection<VCPProcessModel> openedVCPProcess;

        #endregion

        #region Constructor
        public OpenedFenleVikProcessesViewModel()
        {
            RepreshVCPProcessDisplayedList(VCPDetector.GetAllOPenedVCPProcesses());

            // Polling starts only if something is open: the first tick fires at once (due time 0)
            // and later ones every TimerInterval. With nothing open no timer is created, and the
            // window does not close itself.
            if (OpenedVCPProcess.Count > 0)
            {
                timer = new Timer(
                   OnIntervalElapsed,
                   null,
                   0,
                   TimerInterval
               );
            }

            IsCancelOpened = false;
        }
        #endregion

        #region Properties
        private Mutex mutext
        {
            get
            {
                if (_mutext == null)
                {
                    _mutext = new Mutex();
                }
                return _mutext;
            }
        }

        private Mutex IsCancelOpenedMutex
        {
            get
            {
                if (isCancelOpenedMutex == null)
                {
                    isCancelOpenedMutex = new Mutex();
                }
                return isCancelOpenedMutex;
            }
        }

        public ObservableCollection<VCPProcessModel> OpenedVCPProcess
        {
            get
            {
                if (openedVCPProcess == null)
                {
                    openedVCPProcess = new ObservableCollection<VCPProcessModel>();
                }
                return openedVCPProcess;
            }
        }
        #endregion

        #region TimerChecking
        private void OnIntervalElapsed(object e)
        {
            if (timer != null)
            {
                // Each tick stops and disposes the running timer first, turning the periodic timer
                // into a chain of one-shot timers; the next one is created below only if polling
                // must continue.
                timer.Change(-1, -1); // Stop timer
                timer.Dispose();
                timer = null;
            }

            // After a confirmed cancel the chain ends here without re-arming.
            if (IsUserCanceled) { return; }

            IEnumerable<Process> VCPProcesses = VCPDetector.GetAllOPenedVCPProcesses();

            IsCancelOpenedMutex.WaitOne();
            bool IsCancelWindowOpen = IsCancelOpened;
            IsCancelOpenedMutex.ReleaseMutex();

            // Closing waits while the cancel confirmation is open, even if every process is gone;
            // the next tick, 3000 ms later, checks again.
            if (VCPProcesses.Count() == 0 && !IsCancelWindowOpen)
            {
                IsAllVCPProcessesClosed = true;
                SynchronizeDispatcher.InvokeDispatcher(() =>
                {
                    CloseWindow();
                });
                return;
            }
            timer = new Timer(
              OnIntervalElapsed,
              null,
              TimerInterval,
              TimerInterval
            );
            // The bound collection is refreshed on the UI thread with the process list taken on
            // this tick.
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                RepreshVCPProcessDisplayedList(VCPProcesses);
            });
        }

        /// <summary>
        /// Rebuilds the list from scratch under mutext. Each entry shows the process id as text and
        /// the process name with ".exe" appended; for example, id 4120 and name X give "4120" and
        /// "X.exe".
        /// </summary>
        private void RepreshVCPProcessDisplayedList(IEnumerable<Process> VCPProcesses)
        {
            mutext.WaitOne();
            OpenedVCPProcess.Clear();
            foreach (Process process in VCPProcesses)
            {
                OpenedVCPProcess.Add( new VCPProcessModel(process.Id.ToString(), process.ProcessName + ".exe"));
            }
            mutext.ReleaseMutex();
        }

        #endregion
        #region Button
        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(CancelExecute);
                }
                return cancelCommand;
            }
        }

        /// <summary>
        /// Opens only one cancel confirmation at a time. On confirmation it marks the result as not
        /// all closed and sets IsUserCanceled, which stops the timer chain at its next tick, then
        /// closes the window on the dispatcher.
        /// </summary>
        private async void CancelExecute(object e)
        {
            IsCancelOpenedMutex.WaitOne();
            bool IsCancelWindowOpen = IsCancelOpened;
            IsCancelOpenedMutex.ReleaseMutex();
            if (!IsCancelWindowOpen)
            {
                IsCancelOpenedMutex.WaitOne();
                IsCancelOpened = true;
                IsCancelOpenedMutex.ReleaseMutex();
                var eulaWindow = new CancelInstallationView();
                await System.Windows.Application.Current.MainWindow.ShowChildWindowAsync(eulaWindow, MahApps.Metro.SimpleChildWindow.ChildWindowManager.OverlayFillBehavior.FullWindow);
                if ((eulaWindow.DataContext as CancelInstallationViewModel).IsUserCancel)
                {
                    IsAllVCPProcessesClosed = false;
                    IsUserCanceled = true;
                    SynchronizeDispatcher.InvokeDispatcher(() =>
                    {
                        CloseWindow();
                    });
                }
                IsCancelOpenedMutex.WaitOne();
                IsCancelOpened = false;
                IsCancelOpenedMutex.ReleaseMutex();
            }
        }
        #endregion
    }
}
