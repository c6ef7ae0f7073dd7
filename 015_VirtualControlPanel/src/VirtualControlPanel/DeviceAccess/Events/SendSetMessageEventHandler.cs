/*
 * Event handler signature taking a sender and a SendSetMessageEvent.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void SendSetMessageEventHandler(object sender, SendSetMessageEvent e);
}
