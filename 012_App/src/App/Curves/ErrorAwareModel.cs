/*
 * Extends the simulated model base with a pending-error flag and a clear-errors event, and leaves
 * the run, error and status setters abstract for each concrete model to supply. Subclasses record
 * error state through SetErrorState, which IsErrorPending reads back, and announce clearing
 * through RaiseClearErrors, which calls every handler registered with SubscribeClearErrors.
 */
using System;
using System.Diagnostics;
using System.Threading;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Sequencer;

namespace App.Curves
{
    internal abstract class ErrorAwareModel : BaseModel, IErrorMonitor, IRunnable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isErrorPending;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ClearErrorsEventHandler _clearErrorsEventHandler;

        /// <summary>
        /// Each overload wraps the given handler's Invoke in a new delegate of the same type, so
        /// calling the result calls the original handler.
        /// </summary>
        protected static QueryHandler CopyDelegate(QueryHandler handler) => new QueryHandler(handler.Invoke);
        protected static CommandHandler CopyDelegate(CommandHandler handler) => new CommandHandler(handler.Invoke);
        protected static ProcessResponseHandler CopyDelegate(ProcessResponseHandler handler) => new ProcessResponseHandler(handler.Invoke);
        protected static ProcessRequestHandler CopyDelegate(ProcessRequestHandler handler) => new ProcessRequestHandler(handler.Invoke);

        public bool IsErrorPending() => _isErrorPending;

        /// <summary>
        /// The uint is boxed to object so the single-argument string.Format overload is used; for
        /// example "{0} queued" with 3 gives "3 queued".
        /// </summary>
        protected string FormatMessage(string format, uint value) => string.Format(format, (object)value);

        public void SubscribeClearErrors(ClearErrorsEventHandler clearErrorsEventHandler)
        {
            ClearErrorsEventHandler handler;
            ClearErrorsEventHandler handler2 = _clearErrorsEventHandler;
            do
            {
                handler = handler2;
                ClearErrorsEventHandler value = (ClearErrorsEventHandler)Delegate.Combine(handler, clearErrorsEventHandler);
                // Publishes the combined list only if the field still holds the list read before;
                // if another thread changed it meanwhile, the loop retries with the newer list, so
                // no concurrent registration is lost.
                handler2 = Interlocked.CompareExchange(ref _clearErrorsEventHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }
        public void UnsubscribeClearErrors(ClearErrorsEventHandler clearErrorsEventHandler)
        {
            ClearErrorsEventHandler handler;
            ClearErrorsEventHandler handler2 = _clearErrorsEventHandler;
            do
            {
                handler = handler2;
                // Delegate.Remove drops the last matching entry, leaves the list unchanged when
                // the handler is absent, and yields null once the final handler is removed.
                ClearErrorsEventHandler value = (ClearErrorsEventHandler)Delegate.Remove(handler, clearErrorsEventHandler);
                handler2 = Interlocked.CompareExchange(ref _clearErrorsEventHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }
        /// <summary>
        /// Does nothing when no handler is registered.
        /// </summary>
        protected void RaiseClearErrors() => _clearErrorsEventHandler?.Invoke(this, new ClearErrorsEvent());

        protected void SetErrorState(bool isErrorPending) => _isErrorPending = isErrorPending;

        public abstract void Run();
        public abstract void SetQueryError();
        public abstract void SetCommandError();
        public abstract void SetEnabled(bool enabled);
        public abstract void SetErrorQueueLength(int length);
        public abstract void SetMessageAvailable(bool available);
    }

}
