// Stand-in for FenleVik.CoreHelpers (the maker's helper library): base of the models and view
// models, written from its callers. Raises property change notifications and runs actions through
// the dispatcher delegates the program sets at start (SetDispatcherHelperInvoke /
// SetDispatcherHelperBeginInvoke); while none is set, actions run on the calling thread.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FenleVik.CoreHelpers.UI
{
    public class SynchronizeDispatcher : INotifyPropertyChanged
    {
        private static Action<Action> invoke;
        private static Action<Action> beginInvoke;

        public event PropertyChangedEventHandler PropertyChanged;

        public static void SetDispatcherHelperInvoke(Action<Action> dispatcherInvoke)
        {
            invoke = dispatcherInvoke;
        }

        public static void SetDispatcherHelperBeginInvoke(Action<Action> dispatcherBeginInvoke)
        {
            beginInvoke = dispatcherBeginInvoke;
        }

        public static void InvokeDispatcher(Action action)
        {
            Run(invoke, action);
        }

        public static void BeginInvokeDispatcher(Action action)
        {
            Run(beginInvoke, action);
        }

        private static void Run(Action<Action> dispatcher, Action action)
        {
            if (dispatcher != null)
            {
                dispatcher(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Removes every PropertyChanged handler.
        /// </summary>
        public void ClearAllSubscribers()
        {
            PropertyChanged = null;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called without a name (from a property setter): notifies the calling member, through
        /// the overridable OnPropertyChanged(string).
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string callerName = null, [CallerLineNumber] int callerLine = 0)
        {
            OnPropertyChanged(callerName);
        }
    }
}
