namespace VirtualControlPanel.DeviceAccess.Enums
{
    /// <summary>
    ///     Difines the different types of messages that can be handle
    /// </summary>
    public enum EMessageType
    {
        /// <summary>
        /// Messages the panel sends to a device to change a setting.
        /// </summary>
        SendSetMessage,
        /// <summary>
        /// Messages the panel sends to a device to read a value back.
        /// </summary>
        SendQueryMessage,
        ReceivedSetMessage,
        ReceivedQueryMessage,
        /// <summary>
        /// Kept apart from the send and received kinds so test traffic can be told from device
        /// traffic.
        /// </summary>
        Test
    }
}
