// Stand-in for MahApps.Metro.SimpleChildWindow: a child window is a WPF window that
// ChildWindowManager shows over its owner (modal when IsModal); the returned task ends when it closes.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.SimpleChildWindow
{
    public class ChildWindow : Window
    {
        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register(nameof(IsModal), typeof(bool), typeof(ChildWindow), new PropertyMetadata(true));

        public ChildWindow()
        {
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>True: the owner is blocked while the child window is open; false: the owner stays usable.</summary>
        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        /// <summary>
        /// Closes the window; true when it was open and is now closed. The callers' close delegate
        /// hands a result, which no caller reads back.
        /// </summary>
        public bool Close(object childWindowResult = null)
        {
            if (!IsVisible)
            {
                return false;
            }
            Close();
            return true;
        }
    }

    public static class ChildWindowManager
    {
        public enum OverlayFillBehavior
        {
            /// <summary>The overlay covers the whole owner window.</summary>
            FullWindow,
            /// <summary>The overlay covers the owner's content only.</summary>
            WindowContent
        }

        /// <summary>
        /// Shows the child window over the window that holds <paramref name="owner"/>, modal when
        /// IsModal. A separate window has no overlay, so both fill behaviours look the same here.
        /// </summary>
        public static Task ShowChildWindowAsync(this Control owner, ChildWindow dialog, OverlayFillBehavior overlayFillBehavior = OverlayFillBehavior.WindowContent)
        {
            var closed = new TaskCompletionSource<object>();
            dialog.Closed += (s, e) => closed.TrySetResult(null);
            dialog.Dispatcher.InvokeAsync(() =>
            {
                Window ownerWindow = owner as Window ?? Window.GetWindow(owner);
                if (ownerWindow != null && ownerWindow.IsVisible)
                {
                    dialog.Owner = ownerWindow;
                }
                if (dialog.IsModal)
                {
                    dialog.ShowDialog();
                }
                else
                {
                    dialog.Show();
                }
            }).Task.ContinueWith(shown =>
            {
                if (shown.IsFaulted)
                {
                    closed.TrySetException(shown.Exception.InnerExceptions);
                }
            }, TaskScheduler.Default);
            return closed.Task;
        }
    }
}
