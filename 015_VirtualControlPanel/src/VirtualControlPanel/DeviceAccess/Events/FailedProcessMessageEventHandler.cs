/*
 * Handler type used by IMessagesEngine.FailedProcessMessageEvent, with sender and arguments.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void FailedProcessMessageEventHandler(object sender, FailedProcessMessageEventArgs e);

}
