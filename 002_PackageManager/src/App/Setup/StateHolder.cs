namespace App.Setup
{
    /// <summary>
    /// Holds a single boolean state.
    /// </summary>
    internal class StateHolder
    {
        /// <summary>
        /// Holds no lock and uses no volatile field, so reads and writes from several threads have
        /// no ordering guarantee.
        /// </summary>
        private bool state;

        #region " constructor "
        /// <summary>
        /// Initializes a new instance of the <see cref="T:App.Setup.StateHolder"/> class.
        /// </summary>
        /// <param name="state">The initial state.</param>
        public StateHolder(bool state)
        {
            // The initial value goes through the same setter that later changes use.
            this.SetState(state);
        }
        #endregion

        #region " Instance Properties "
        /// <summary>
        /// The held state.
        /// </summary>
        public bool GetState() { return state; }
        /// <summary>
        /// Any caller holding the instance can change the state; no change notification is raised.
        /// </summary>
        public void SetState(bool value) { state = value; }
        #endregion
    }
}
