using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    /// <summary>
    /// Raised by PowerSupplyAccess once the start-up sequence is done; carries no data.
    /// </summary>
    public class CommunicationReadyEvent : EventArgs
    {
    }
}
