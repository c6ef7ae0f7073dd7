/*
 * Backs the cancel-installation confirmation window. Yes and No each record the answer in
 * IsUserCancel and then close the window, and the owner reads IsUserCancel after the window has
 * closed.
 */
using System.Windows;
using System.Windows.Input;
using PackageManager.GUI.ViewModels.Base;
using FenleVik.WindowsHelpers;

namespace PackageManager.GUI.ViewModels.CancelInstallation
{
    internal class CancelInstallationViewModel : SubWindowBaseVM
    {
        public bool IsUserCancel { get; internal set; }
        private ICommand yesCommand;
        private ICommand noCommand;

        public CancelInstallationViewModel()
        {

        }
        public ICommand YesCommand
        {
            get
            {
                // Each command is created on first read and then reused, so bindings always get
                // the same instance.
                if (yesCommand == null)
                {
                    yesCommand = new RelayCommand(YesExecute);
                }
                return yesCommand;
            }
        }
        private void YesExecute(object e)
        {
            // Set before CloseWindow, so the answer is already in place when the awaiting owner
            // resumes.
            IsUserCancel = true;
            CloseWindow();
        }


        public ICommand NoCommand
        {
            get
            {
                if (noCommand == null)
                {
                    noCommand = new RelayCommand(NoExecute);
                }
                return noCommand;
            }
        }
        private void NoExecute(object e)
        {
            IsUserCancel = false;
            CloseWindow();
        }
    }
}
