using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace App.Curves
{
    /// <summary>
    /// Defines the <see cref="SequenceRunnerBase" />
    /// </summary>
    internal abstract class SequenceRunnerBase
    {
        #region Fields

        /// <summary>
        /// Defines the milliseconds per second
        /// </summary>
        private const int MillisecondsPerSecond = 1000;

        /// <summary>
        /// Defines the source
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SequenceData _source;
        /// <summary>
        /// Enumerated again on each count and element lookup, so points should be a materialised
        /// collection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<ValuePoint> _points;

        /// <summary>
        /// Defines the index
        /// </summary>
        protected int index;
        /// <summary>
        /// Defines the counter
        /// </summary>
        private int _counter;

        /// <summary>
        /// Defines the start
        /// </summary>
        private bool _isStart;

        /// <summary>
        /// Defines the timer
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Defines the completed
        /// </summary>
        private bool _isCompleted;

        /// <summary>
        /// Defines the completedHandler
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ErrorOccurredHandler _completedHandler;

        /// <summary>
        /// Defines the idleHandler
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProgressHandler _idleHandler;

        /// <summary>
        /// Defines the steppedHandler
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StateChangedHandler _steppedHandler;

        /// <summary>
        /// Defines the stoppedHandler
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataReceivedHandler _stoppedHandler;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceRunnerBase"/> class.
        /// </summary>
        /// <param name="data">The <see cref="SequenceData"/></param>
        public SequenceRunnerBase(SequenceData data)
        {
            // The first TryAdvance starts the first step because _isStart begins true.
            _source = data;
            _points = data.GetPoints();
            _isCompleted = false;
            _counter = 0;
            _isStart = true;
            Reset();
        }

        /// <summary>
        /// The GetSource
        /// </summary>
        /// <returns>The <see cref="SequenceData"/></returns>
        public SequenceData GetSource() => _source;

        /// <summary>
        /// The GetPoints
        /// </summary>
        /// <returns>The <see cref="IEnumerable{ValuePoint}"/></returns>
        protected IEnumerable<ValuePoint> GetPoints() => _points;

        /// <summary>
        /// The Restart
        /// </summary>
        public virtual void Restart()
        {
            _counter = 0;
            Reset();
        }

        /// <summary>
        /// The CountEquals
        /// </summary>
        /// <param name="number">The <see cref="int"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool CountEquals(int number) => GetPoints().Count() == number;

        /// <summary>
        /// The StepEquals
        /// </summary>
        /// <param name="counter">The <see cref="int"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool StepEquals(int counter) => counter == GetSource().GetCycleCount();

        /// <summary>
        /// The OnTimerElapsed
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="elapsedEventArgs">The <see cref="ElapsedEventArgs"/></param>
        private void OnTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Moves to the next point before OnTick, so derived classes see the index of the point
            // just finished, plus one.
            index++;
            OnTick();

            // One pass ends when the index reaches the point count: with 3 points, the third tick
            // completes the cycle.
            if (CountEquals(index))
            {
                _counter++;

                // Stops after GetCycleCount passes; a count of 0 or less never matches, so a
                // repeating sequence then loops until Stop.
                if (StepEquals(_counter))
                {
                    Stop();
                    return;
                }

                Reset();
            }

            // A non-repeating source waits for another TryAdvance after every step and reports
            // idle; a repeating one schedules the next point at once.
            if (!GetSource().IsRepeating())
            {
                _isStart = true;
                RaiseIdle();
            }
            else UpdateTimer();
        }

        /// <summary>
        /// The CreateTimer
        /// </summary>
        /// <param name="value">The <see cref="double"/></param>
        private void CreateTimer(double value)
        {
            _timer = new Timer();
            _timer.Elapsed += OnTimerElapsed;
            // Point times are in seconds: 0.5 gives a 500 ms interval.
            _timer.Interval = value * MillisecondsPerSecond;
            // Fires once, so each step creates its own timer and the previous one is not reused.
            _timer.AutoReset = false;
            _timer.Enabled = true;
            _timer.Start();
        }

        /// <summary>
        /// The StopTimer
        /// </summary>
        private void StopTimer()
        {
            if (_timer != null)
                _timer.Stop();
        }

        private void UpdateTimer()
        {
            // Point read first, then OnStart, then the timer, then the stepped event carrying the
            // point's value.
            SequencePoint point = GetCurrentPoint();
            OnStart();
            CreateTimer(point.GetTime());
            RaiseStepped(point.GetValue());
        }

        /// <summary>
        /// The IsCompleted
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool IsCompleted() => _isCompleted;

        /// <summary>
        /// Completes the sequencer.
        /// </summary>
        public void Complete()
        {
            _isCompleted = true;
            RaiseCompleted();
        }
        /// <summary>
        /// Stops the sequencer.
        /// </summary>
        public virtual void Stop()
        {
            StopTimer();
            OnStop();
            _isStart = true;
            RaiseStopped();
        }

        /// <summary>
        /// Process the sequencer.
        /// </summary>
        public void TryAdvance()
        {
            // Ignored while a step is running, so repeated calls cannot start overlapping timers.
            if (_isStart)
            {
                _isStart = false;
                UpdateTimer();
            }
        }

        /// <summary>
        /// The AddCompletedHandler
        /// </summary>
        /// <param name="completedHandler">The <see cref="ErrorOccurredHandler"/></param>
        public void AddCompletedHandler(ErrorOccurredHandler completedHandler)
        {
            // Lock-free add: retries until no other thread has changed the delegate between read
            // and swap.
            ErrorOccurredHandler handler;
            ErrorOccurredHandler handler2 = _completedHandler;
            do
            {
                handler = handler2;
                ErrorOccurredHandler value = (ErrorOccurredHandler)Delegate.Combine(handler, completedHandler);
                handler2 = Interlocked.CompareExchange(ref _completedHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RemoveCompletedHandler
        /// </summary>
        /// <param name="completedHandler">The <see cref="ErrorOccurredHandler"/></param>
        public void RemoveCompletedHandler(ErrorOccurredHandler completedHandler)
        {
            ErrorOccurredHandler handler;
            ErrorOccurredHandler handler2 = _completedHandler;
            do
            {
                handler = handler2;
                ErrorOccurredHandler value = (ErrorOccurredHandler)Delegate.Remove(handler, completedHandler);
                handler2 = Interlocked.CompareExchange(ref _completedHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RaiseCompleted
        /// </summary>
        private void RaiseCompleted() => _completedHandler?.Invoke(this, new CompletedEventArgs());

        /// <summary>
        /// The AddIdleHandler
        /// </summary>
        /// <param name="idleHandler">The <see cref="ProgressHandler"/></param>
        public void AddIdleHandler(ProgressHandler idleHandler)
        {
            ProgressHandler handler;
            ProgressHandler handler2 = _idleHandler;
            do
            {
                handler = handler2;
                ProgressHandler value = (ProgressHandler)Delegate.Combine(handler, idleHandler);
                handler2 = Interlocked.CompareExchange(ref _idleHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RemoveIdleHandler
        /// </summary>
        /// <param name="idleHandler">The <see cref="ProgressHandler"/></param>
        public void RemoveIdleHandler(ProgressHandler idleHandler)
        {
            ProgressHandler handler;
            ProgressHandler handler2 = _idleHandler;
            do
            {
                handler = handler2;
                ProgressHandler value = (ProgressHandler)Delegate.Remove(handler, idleHandler);
                handler2 = Interlocked.CompareExchange(ref _idleHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RaiseIdle
        /// </summary>
        private void RaiseIdle() => _idleHandler?.Invoke(this, new IdleEventArgs());

        /// <summary>
        /// The AddSteppedHandler
        /// </summary>
        /// <param name="steppedHandler">The <see cref="StateChangedHandler"/></param>
        public void AddSteppedHandler(StateChangedHandler steppedHandler)
        {
            StateChangedHandler handler;
            StateChangedHandler handler2 = _steppedHandler;
            do
            {
                handler = handler2;
                StateChangedHandler value = (StateChangedHandler)Delegate.Combine(handler, steppedHandler);
                handler2 = Interlocked.CompareExchange(ref _steppedHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RemoveSteppedHandler
        /// </summary>
        /// <param name="steppedHandler">The <see cref="StateChangedHandler"/></param>
        public void RemoveSteppedHandler(StateChangedHandler steppedHandler)
        {
            StateChangedHandler handler;
            StateChangedHandler handler2 = _steppedHandler;
            do
            {
                handler = handler2;
                StateChangedHandler value = (StateChangedHandler)Delegate.Remove(handler, steppedHandler);
                handler2 = Interlocked.CompareExchange(ref _steppedHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RaiseStepped
        /// </summary>
        /// <param name="value">The <see cref="double"/></param>
        protected void RaiseStepped(double value) => _steppedHandler?.Invoke(this, new StepEventArgs(value));

        /// <summary>
        /// The AddStoppedHandler
        /// </summary>
        /// <param name="stoppedHandler">The <see cref="DataReceivedHandler"/></param>
        public void AddStoppedHandler(DataReceivedHandler stoppedHandler)
        {
            DataReceivedHandler handler;
            DataReceivedHandler handler2 = _stoppedHandler;
            do
            {
                handler = handler2;
                DataReceivedHandler value = (DataReceivedHandler)Delegate.Combine(handler, stoppedHandler);
                handler2 = Interlocked.CompareExchange(ref _stoppedHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RemoveStoppedHandler
        /// </summary>
        /// <param name="stoppedHandler">The <see cref="DataReceivedHandler"/></param>
        public void RemoveStoppedHandler(DataReceivedHandler stoppedHandler)
        {
            DataReceivedHandler handler;
            DataReceivedHandler handler2 = _stoppedHandler;
            do
            {
                handler = handler2;
                DataReceivedHandler value = (DataReceivedHandler)Delegate.Remove(handler, stoppedHandler);
                handler2 = Interlocked.CompareExchange(ref _stoppedHandler, value, handler);
            }
            while ((object)handler2 != handler);
        }

        /// <summary>
        /// The RaiseStopped
        /// </summary>
        private void RaiseStopped() => _stoppedHandler?.Invoke(this, new StoppedEventArgs());

        #region Methods Abstract
        /// <summary>
        /// The GetCurrentPoint
        /// </summary>
        /// <returns>The <see cref="SequencePoint"/></returns>
        protected abstract SequencePoint GetCurrentPoint();

        /// <summary>
        /// The Reset
        /// </summary>
        protected abstract void Reset();

        /// <summary>
        /// The OnStop
        /// </summary>
        protected abstract void OnStop();

        /// <summary>
        /// The OnTick
        /// </summary>
        protected abstract void OnTick();

        /// <summary>
        /// The OnStart
        /// </summary>
        protected abstract void OnStart();

        #endregion
    }
}

namespace VirtualControlPanel.Communications.Simulator.Sequencer
{
    /// <summary>
    /// Event data with no payload, raised when a model clears its errors.
    /// </summary>
    public class ClearErrorsEvent : EventArgs
    {
        public ClearErrorsEvent() { }
    }
}
