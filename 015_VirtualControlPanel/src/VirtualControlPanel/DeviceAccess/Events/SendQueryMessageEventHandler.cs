/*
 * Event handler signature taking a sender and a SendQueryMessageEvent.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void SendQueryMessageEventHandler(object sender, SendQueryMessageEvent e);

}
