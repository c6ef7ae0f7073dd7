/*
 * Callback receiving one IReceivedMessage, the type that IDeviceAccess.HandleRequest returns.
 */
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess
{
    public delegate void ReceivedMessageCallback(IReceivedMessage receivedMessage);
}
