/*
 * IMessagesEngine.OnMessageReady matches this signature, so it can be subscribed directly.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void ProcessMessagesEventHandler(object sender, ProcessMessagesEventArgs e);

}
