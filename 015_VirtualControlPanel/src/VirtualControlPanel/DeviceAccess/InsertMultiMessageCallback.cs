/*
 * Callback taking a whole sequence of ISendMessage, despite the singular parameter name.
 */
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess
{
    public delegate void InsertMultiMessageCallback(IEnumerable<ISendMessage> Message);
}
