/*
 * Callback taking a single ISendMessage; InsertMultiMessageCallback takes a sequence.
 */
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess
{
    public delegate void InsertMessageCallback(ISendMessage Message);
}
