/*
 * Base for child-window view models. It shows yes/no MahApps dialogs and closes its window through
 * a CloseWindow delegate that the owning view supplies via SetCloseMethod. The dialog coordinator
 * is taken lazily from DialogCoordinator.Instance and kept in a static field shared by all
 * subclasses.
 */
using MahApps.Metro.Controls.Dialogs;
using PackageManager.GUI.Helpers;
using PackageManager.GUI.Models;
using PackageManager.Installer.Models;
using System;
using System.Threading.Tasks;
using PackageManager.Installer.Enums;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.WindowsHelpers;
using PackageManager.GUI.Delagets;
using FenleVik.CoreHelpers.UI;

namespace PackageManager.GUI.ViewModels.Base
{
    internal abstract class SubWindowBaseVM : SynchronizeDispatcher, IDynamic
    {
        /* --- private members --- */
        private CloseWindow Close;
        private static IDialogCoordinator dialogCoordinator;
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
        /* --- private members --- */

        /* --- protected method --- */
        protected async Task<bool> NotifyDialogMessageCustomAsync(string DialogTitle, string ContentMessage, string AffirmativeString, string NegativeString, MessageDialogResult dialogResultOnCancel = MessageDialogResult.Negative)
        {
            // Focus starts on the negative button, unlike the BaseViewModel dialog. A null
            // argument skips the dialog and returns false, and only the affirmative choice returns
            // true.
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = AffirmativeString,
                NegativeButtonText = NegativeString,
                AnimateShow = true,
                AnimateHide = false,
                DialogResultOnCancel = dialogResultOnCancel,
                DefaultButtonFocus = MessageDialogResult.Negative
            };
            if (DialogTitle != null && ContentMessage != null && AffirmativeString != null && NegativeString != null)
            {
                var res = await DialogCoordinator.ShowMessageAsync(this, DialogTitle, ContentMessage, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                return res == MessageDialogResult.Affirmative;
            }
            return false;
        }
        public void SetCloseMethod(CloseWindow close)
        {
            Close = close;
        }
        protected void CloseWindow()
        {
            // SetCloseMethod must have been called first: with no delegate stored, Close is null
            // and Invoke throws a NullReferenceException. The delegate always receives null.
            Close.Invoke(null);
        }
        /* --- protected method --- */
    }
}
