// Stand-in for the maker's FenleVik.WindowsHelpers.SingleInstance.SingleGlobalInstance: a named,
// machine-wide mutex held from construction until Dispose, so only one copy of a program runs.
using System;
using System.Threading;

namespace FenleVik.WindowsHelpers.SingleInstance
{
    public class SingleGlobalInstance : IDisposable
    {
        private readonly Mutex mutex;
        private bool hasHandle;

        /// <summary>
        /// Waits up to <paramref name="timeoutMs"/> for the lock named by <paramref name="appGuid"/>.
        /// When another instance holds it, broadcasts <paramref name="windowMessageId"/> so that
        /// instance can come to the front, and throws AbandonedMutexException, which the callers
        /// take as "another instance runs".
        /// </summary>
        public SingleGlobalInstance(string appGuid, int timeoutMs, int windowMessageId)
        {
            mutex = new Mutex(false, "Global\\" + appGuid);
            try
            {
                hasHandle = mutex.WaitOne(timeoutMs < 0 ? Timeout.Infinite : timeoutMs, false);
            }
            catch (AbandonedMutexException)
            {
                // The instance that held the lock ended without releasing it; the lock is now ours.
                hasHandle = true;
            }
            if (!hasHandle)
            {
                NativeMethods.PostMessage((IntPtr)NativeMethods.HWND_BROADCAST, windowMessageId, IntPtr.Zero, IntPtr.Zero);
                mutex.Dispose();
                throw new AbandonedMutexException("Another instance holds the lock " + appGuid + ".");
            }
        }

        public void Dispose()
        {
            if (hasHandle)
            {
                hasHandle = false;
                mutex.ReleaseMutex();
            }
            mutex.Dispose();
        }
    }
}
