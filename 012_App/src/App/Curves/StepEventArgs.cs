using System;
using System.Diagnostics;

namespace App.Curves
{
    /// <summary>
    /// Carries the set-point reported for one step; immutable after construction.
    /// </summary>
    internal class StepEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// The _value <see cref="double"/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _value;

        #endregion
        #region Constructors

        /// <summary>
        /// Sets step event arguments.
        /// </summary>
        /// <param name="value">The value of the step.</param>
        public StepEventArgs(double value)
        {
            // The value may be a held point or an interpolated ramp value.
            SetValue(value);
        }

        #endregion
        #region Methods

        /// <summary>
        /// The GetValue
        /// </summary>
        /// <returns>The <see cref="double"/></returns>
        public double GetValue() => _value;

        /// <summary>
        /// The SetValue
        /// </summary>
        /// <param name="value">The <see cref="double"/></param>
        private void SetValue(double value) => _value = value;

        #endregion
    }
}
