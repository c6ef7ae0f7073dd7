/*
 * Shared base for simulated instrument models: it runs a periodic thread-pool timer between
 * StartSimulation and StopSimulation that calls the virtual OnTimerElapsed, a no-op unless a
 * subclass overrides it, and offers static helpers for setting, copying and clearing bits in uint
 * status registers.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using VirtualControlPanel.Communications.Simulator.Interfaces;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;

namespace VirtualControlPanel.Communications.Simulator.Models
{
    /// <summary>
    /// Defines the <see cref="BaseModel" />
    /// </summary>
    public abstract class BaseModel : IModel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ShouldRespond;

        /// <summary>
        /// Defines the timer
        /// </summary>
        private Timer timer;

        public abstract IEnumerable<MessageHandler> GetHandlers();

        public abstract bool IsActive();

        public abstract string NoError { get; }

        public BaseModel()
        {
        }

        public bool ShouldRespond { get => _ShouldRespond; protected set => _ShouldRespond=value; }

        private void CreateTimer()
        {
            timer = new Timer(OnTimerElapsed, null, 0, 20);
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                // Disabling the timer before Dispose stops further callbacks; one already running
                // may still finish.
                timer.Change(-1, -1);
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// The OnTimerElapsed
        /// </summary>
        /// <param name="a">The <see cref="object"/></param>
        protected virtual void OnTimerElapsed(object a)
        {

        }

        public void StartSimulation() => CreateTimer();

        public void StopSimulation() => StopTimer();

        protected static uint AddRegisterBit(uint register, int index) => register | (uint)(1 << index);

        /// <summary>
        /// Copies only a set bit: with condition 0b100 and index 2 the register gains bit 2, but a
        /// clear bit in condition leaves the register as it was.
        /// </summary>
        protected static uint AddRegisterBit(uint register, uint condition, int index) => (((int)condition & 1 << index) != 0) ? register | (uint)(1 << index) : register;

        protected static uint RemoveRegisterBit(uint register, int index) => register & ~(1U << index);

        /// <summary>
        /// x &amp; (x - 1) clears the lowest set bit, so 8 gives 8 &amp; 7 = 0 (true) and 6 gives 6
        /// &amp; 5 = 4 (false); 0 also returns true.
        /// </summary>
        protected static bool IsPowerOfTwo(uint x) => (x & x - 1U) == 0U;

        protected static bool IsEmpty(string parameter) => string.IsNullOrEmpty(parameter) || string.IsNullOrWhiteSpace(parameter);
        protected static double Round(double number, int digits) => System.Math.Round(number, digits);
        protected static double Absolute(double number) => System.Math.Abs(number);
    }

}
