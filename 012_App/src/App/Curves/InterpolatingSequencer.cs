using System;
using System.Linq;
using Timer = System.Threading.Timer;

namespace App.Curves
{
    /// <summary>
    /// Ramps linearly from the measured present value to each point's value over that point's time,
    /// reporting every millisecond.
    /// </summary>
    internal class InterpolatingSequencer : SequenceRunnerBase
    {

        #region Privates Fields

        /// <summary>
        /// The _newValue <see cref="double"/>
        /// </summary>
        private double _newValue;

        /// <summary>
        /// The _timer <see cref="Timer"/>
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// The _value <see cref="double"/>
        /// </summary>
        private double _value;

        /// <summary>
        /// The _timeSetPointStep <see cref="double"/>
        /// </summary>
        private double _timeSetPointStep;

        /// <summary>
        /// The _dateTimePoint <see cref="DateTime"/>
        /// </summary>
        private DateTime _dateTimePoint;

        /// <summary>
        /// The curr <see cref="MeasureProvider"/>
        /// </summary>
        private readonly MeasureProvider curr;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolatingSequencer"/> class.
        /// </summary>
        /// <param name="data">The <see cref="SequenceData"/></param>
        /// <param name="func">The <see cref="MeasureProvider"/></param>
        public InterpolatingSequencer(SequenceData data, MeasureProvider func) : base(data)
        {
            curr = func;
        }


        #endregion
        #region Methods

        /// <summary>
        /// The Reset
        /// </summary>
        protected override void Reset()
        {
            // _value holds the current step's duration in seconds, not a set-point.
            index = 0; _value = 0;
            _timeSetPointStep = 0;
            _dateTimePoint = DateTime.Now;
        }

        /// <summary>
        /// The Restart
        /// </summary>
        public override void Restart()
        {
            base.Restart();
        }

        /// <summary>
        /// The GetCurrentPoint
        /// </summary>
        /// <returns>The <see cref="SequencePoint"/></returns>
        protected override SequencePoint GetCurrentPoint()
        {
            ValuePoint current = GetCurrentValuePoint();
            _value = current.GetTime();
            // The ramp starts from the live measurement rather than the previous point's value.
            _newValue = curr();
            // Slope per second: from 2 to 10 over 4 s gives 2 per second. A zero time gives an
            // infinite or NaN slope.
            _timeSetPointStep = (current.GetValue() - _newValue) / _value;
            _dateTimePoint = DateTime.Now;

            // The first reported value is the starting measurement, not the target.
            return new SequencePoint(current.GetTime(), _newValue);
        }
        /// <summary>
        /// The CreateTimer
        /// </summary>
        private void CreateTimer()
        {
            // Fires at once and then every millisecond; callbacks run on pool threads and may
            // overlap.
            _timer = new Timer(OnWaveTimerElapsed, default, 0, 1);
        }

        /// <summary>
        /// The StopWaveTimer
        /// </summary>
        private void StopWaveTimer()
        {
            if (_timer != null)
            {
                // ~0 is -1, which disables the timer before it is disposed.
                _timer.Change(~0, ~0);
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// The OnWaveTimerElapsed
        /// </summary>
        /// <param name="state">The <see cref="object"/></param>
        private void OnWaveTimerElapsed(object state)
        {
            DateTime now = DateTime.Now;
            double num = (now- _dateTimePoint).TotalSeconds;
            // Past the step time no value is sent, so the ramp never overshoots the target.
            if (num <= _value)
            {
                double value = _newValue + num * _timeSetPointStep;
                RaiseStepped(value);
            }
        }

        /// <summary>
        /// The OnStop
        /// </summary>
        protected override void OnStop() => StopWaveTimer();

        /// <summary>
        /// The OnTick
        /// </summary>
        protected override void OnTick()
        {
            StopWaveTimer();
            // Index is already advanced, so this is the point just finished; reporting its exact
            // value ends the ramp on target.
            ValuePoint current = GetPreviousValuePoint();

            double arg = current.GetValue();
            RaiseStepped(arg);
        }

        /// <summary>
        /// The GetCurrentValuePoint
        /// </summary>
        /// <returns>The <see cref="ValuePoint"/></returns>
        private ValuePoint GetCurrentValuePoint() => GetPoints().ElementAt(index);

        /// <summary>
        /// The GetPreviousValuePoint
        /// </summary>
        /// <returns>The <see cref="ValuePoint"/></returns>
        private ValuePoint GetPreviousValuePoint()
        {
            // Clamped so index 0 does not underflow.
            var previousIndex = Math.Max(index - 1, 0);
            return GetPoints().ElementAt(previousIndex);
        }

        /// <summary>
        /// The OnStart
        /// </summary>
        protected override void OnStart() => CreateTimer();

        #endregion
    }
}
