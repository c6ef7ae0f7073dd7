namespace DeviceProgramming
{
    /// <summary>
    /// Routing state of one message while the engine sends it. A processor marks it active when
    /// the exchange failed (FailAndNotify) and completed when late bytes were flushed and the
    /// message is to be read again (FlushAndLog); a message left inactive lets its batch go on.
    /// </summary>
    internal class StateFlags
    {
        private bool active;
        private bool completed;

        public void SetActive(bool value)
        {
            this.active = value;
        }

        public void SetCompleted(bool value)
        {
            this.completed = value;
        }

        public bool IsCompleted()
        {
            return this.completed;
        }

        public bool IsInactive()
        {
            return !this.active && !this.completed;
        }
    }
}
