// Stand-in for MahApps.Metro's ProgressDialogController: controls the progress window that
// ShowProgressAsync opened; every change runs on that window's UI thread.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public class ProgressDialogController
    {
        private readonly Window window;
        private readonly ProgressBar progressBar;

        internal ProgressDialogController(Window window, ProgressBar progressBar)
        {
            this.window = window;
            this.progressBar = progressBar;
        }

        public void SetIndeterminate()
        {
            window.Dispatcher.Invoke(() => progressBar.IsIndeterminate = true);
        }
    }
}
