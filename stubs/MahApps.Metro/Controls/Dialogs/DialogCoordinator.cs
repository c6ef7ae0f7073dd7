// Stand-in for MahApps.Metro's dialog entry points. DialogCoordinator shows a dialog over the
// window whose DataContext is the calling view model (else the active or main window);
// DialogManager shows it over the window it is given.
using System.Threading.Tasks;

namespace MahApps.Metro.Controls.Dialogs
{
    public interface IDialogCoordinator
    {
        Task<MessageDialogResult> ShowMessageAsync(object context, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null);

        Task<ProgressDialogController> ShowProgressAsync(object context, string title, string message, bool isCancelable = false, MetroDialogSettings settings = null);
    }

    public class DialogCoordinator : IDialogCoordinator
    {
        public static readonly IDialogCoordinator Instance = new DialogCoordinator();

        public Task<MessageDialogResult> ShowMessageAsync(object context, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            return DialogWindows.OnUiThread(null, () => DialogWindows.FindOwner(context),
                owner => DialogWindows.ShowMessage(owner, title, message, style, settings));
        }

        public Task<ProgressDialogController> ShowProgressAsync(object context, string title, string message, bool isCancelable = false, MetroDialogSettings settings = null)
        {
            return DialogWindows.OnUiThread(null, () => DialogWindows.FindOwner(context),
                owner => DialogWindows.ShowProgress(owner, title, message, isCancelable, settings));
        }
    }

    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            return DialogWindows.OnUiThread(window.Dispatcher, () => window,
                owner => DialogWindows.ShowMessage(owner, title, message, style, settings));
        }

        public static Task<string> ShowInputAsync(this MetroWindow window, string title, string message, MetroDialogSettings settings = null)
        {
            return DialogWindows.OnUiThread(window.Dispatcher, () => window,
                owner => DialogWindows.ShowInput(owner, title, message, settings));
        }
    }
}
