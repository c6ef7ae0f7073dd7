// Stand-in for MahApps.Metro.SimpleChildWindow: a child window is a WPF window that
// ChildWindowManager shows modal over its owner; the returned task ends when it closes.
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

        /// <summary>Kept for the callers and the views; the stand-in always shows the child window modal.</summary>
        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        /// <summary>The result given to <see cref="Close(object)"/>.</summary>
        public object ChildWindowResult { get; private set; }

        /// <summary>Closes the window with a result; true when it was open and is now closed.</summary>
        public bool Close(object childWindowResult = null)
        {
            if (!IsVisible)
            {
                return false;
            }
            ChildWindowResult = childWindowResult;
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
        /// Shows the child window modal over the window that holds <paramref name="owner"/>. A separate
        /// modal window blocks all of its owner, so both fill behaviours look the same here.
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
                dialog.ShowDialog();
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
