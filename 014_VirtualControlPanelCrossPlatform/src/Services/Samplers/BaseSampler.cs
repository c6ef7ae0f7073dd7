/*
 * Runs a subclass's timer callback periodically. StartPolling creates a System.Threading.Timer
 * that fires at once and then every Interval milliseconds, and StopPolling stops and disposes it
 * under a mutex, then calls the OnStopping hook. Interval starts at 2000 ms; UpdateInterval
 * replaces it with a value given in seconds, which takes effect at the next StartPolling.
 */
using System.Threading;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;

namespace VirtualControlPanel.CrossPlatform.Services.Samplers
{
    public abstract class BaseSampler
    {
        /// <summary>
        /// Shared gate for subclasses that allow one outstanding query at a time; starts true.
        /// </summary>
        protected bool HasAllQueriesReceived;
        protected int Interval;

        private const int TimerInterval = 2000;
        private const int TimerDelay = 0;
        private const int MillisecondsPerSecond = 1000;
        private Mutex TimerMutex = new Mutex();
        private Timer RoutineInterval;

        public BaseSampler()
        {
            this.HasAllQueriesReceived = true;
            this.Interval = TimerInterval;
        }

        protected abstract TimerCallback Callback { get; set; }

        protected virtual void OnStopping()
        {
        }

        public virtual void StopPolling()
        {
            this.TimerMutex.WaitOne();
            if (this.RoutineInterval != null)
            {
                // Change(-1, -1) stops further callbacks before Dispose, though a callback already
                // running can still finish.
                this.RoutineInterval.Change(-1, -1);
                this.RoutineInterval.Dispose();
                this.RoutineInterval = null;
            }
            this.TimerMutex.ReleaseMutex();
            this.OnStopping();
        }

        public virtual void StartPolling()
        {
            this.TimerMutex.WaitOne();
            this.RoutineInterval = new Timer(this.Callback, null, TimerDelay, this.Interval);
            this.TimerMutex.ReleaseMutex();
        }

        protected void UpdateInterval(int interval)
        {
            this.Interval = interval * MillisecondsPerSecond;
        }
    }
}
