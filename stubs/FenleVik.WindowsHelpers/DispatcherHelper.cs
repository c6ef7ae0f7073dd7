// Stand-in for the maker's FenleVik.WindowsHelpers.DispatcherHelper: remembers the UI thread's
// dispatcher so code on other threads can run work there.
using System;
using System.Windows.Threading;

namespace FenleVik.WindowsHelpers
{
    public static class DispatcherHelper
    {
        /// <summary>The dispatcher of the thread that called <see cref="Initialize"/>.</summary>
        public static Dispatcher UIDispatcher { get; private set; }

        /// <summary>Call once on the UI thread before any other member is used.</summary>
        public static void Initialize()
        {
            if (UIDispatcher != null && UIDispatcher.Thread.IsAlive)
            {
                return;
            }
            UIDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>Runs the action now when called on the UI thread, else queues it there.</summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (action == null)
            {
                return;
            }
            if (UIDispatcher == null)
            {
                throw new InvalidOperationException("DispatcherHelper.Initialize must be called on the UI thread first.");
            }
            if (UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.BeginInvoke(action);
            }
        }
    }
}
