/*
 * Backs the EULA child window. Accept sets UserAcceptEULA and closes the window. Cancel opens a
 * nested confirmation child window over the main window; only if the user confirms there does it
 * leave UserAcceptEULA false and close the EULA window too. A mutex-guarded IsCancelOpened flag
 * stops a second confirmation from opening while one is showing, and another command opens the
 * third-party EULA file located relative to the assembly.
 */
using PackageManager.GUI.Helpers;
using PackageManager.GUI.Views.CancelInstallation;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls;
using MahApps.Metro.SimpleChildWindow;
using PackageManager.GUI.ViewModels.Base;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.Eula
{
    internal class EulaViewModel : SubWindowBaseVM
    {
        /// <summary>
        /// Public field read by the owner once the window closes. It starts false and stays false
        /// unless Accept is chosen.
        /// </summary>
        public bool UserAcceptEULA;
        private bool IsCancelOpened;
        private Mutex isCancelOpenedMutex;

        private ICommand cancelCommand;
        private ICommand acceptCommand;
        private ICommand open3rdPartyEULAsCommand;

        public EulaViewModel()
        {
            UserAcceptEULA = false;
            IsCancelOpened = false;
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
        private async void CancelExecute(object e)
        {

            IsCancelOpenedMutex.WaitOne();
            bool isCancelOpened = IsCancelOpened;
            IsCancelOpenedMutex.ReleaseMutex();

            // If a confirmation window is already open, the command does nothing.
            if (!isCancelOpened)
            {
                IsCancelOpenedMutex.WaitOne();
                IsCancelOpened = true;
                IsCancelOpenedMutex.ReleaseMutex();

                var eulaWindow = new CancelInstallationView();
                // Execution resumes only after the confirmation window has closed, so IsUserCancel
                // holds the user's answer when it is read below.
                await ChildWindowManager.ShowChildWindowAsync(Application.Current.MainWindow as MetroWindow, eulaWindow, ChildWindowManager.OverlayFillBehavior.FullWindow);

                if ((eulaWindow.DataContext as ViewModels.CancelInstallation.CancelInstallationViewModel).IsUserCancel)
                {
                    UserAcceptEULA = false;
                    CloseWindow();
                }

                IsCancelOpenedMutex.WaitOne();
                // The flag is cleared whichever answer was given, so Cancel can open the
                // confirmation again after a No.
                IsCancelOpened = false;
                IsCancelOpenedMutex.ReleaseMutex();
            }
        }

        public ICommand AcceptCommand
        {
            get
            {
                if (acceptCommand == null)
                {
                    acceptCommand = new RelayCommand(AcceptExecute);
                }
                return acceptCommand;
            }
        }
        private void AcceptExecute(object e)
        {
            UserAcceptEULA = true;
            this.CloseWindow();
        }

        public ICommand Open3rdPartyEULAsCommand
        {
            get
            {
                if (open3rdPartyEULAsCommand == null)
                {
                    open3rdPartyEULAsCommand = new RelayCommand(Open3rdPartyEULAsExecute);
                }
                return open3rdPartyEULAsCommand;
            }
        }
        private void Open3rdPartyEULAsExecute(object e)
        {
            // CodeBase is a file URI. Its directory is combined with PathHelper.EULAs3rdPartyPath,
            // turned back into a local path through Uri.LocalPath, made absolute and handed to
            // Process.Start.
            System.Diagnostics.Process.Start(Path.GetFullPath(new Uri(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().CodeBase), PathHelper.EULAs3rdPartyPath)).LocalPath));
        }

    }
}
