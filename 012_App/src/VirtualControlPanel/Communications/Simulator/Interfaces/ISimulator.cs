namespace VirtualControlPanel.Communications.Simulator.Interfaces
{
    /// <summary>
    /// Interface that a simulator must implement
    /// </summary>
    public interface ISimulator
    {
        /// <summary>
        /// Starts reading messages
        /// </summary>
        void Start();

        /// <summary>
        /// Stops communication
        /// </summary>
        void Stop();

        /// <summary>
        /// Gets the number of bytes available
        /// </summary>
        /// <returns></returns>
        int GetBytesToRead();

        /// <summary>
        /// Discards all queued messages to be processed
        /// </summary>
        void Flush();

        /// <summary>
        /// Adds a message to the queue
        /// </summary>
        /// <param name="message">Message to add</param>
        void AddMessage(string message);

        /// <summary>
        /// Gets a message from the queue
        /// </summary>
        /// <returns></returns>
        string PollAvailableAnswer();
    }
}
