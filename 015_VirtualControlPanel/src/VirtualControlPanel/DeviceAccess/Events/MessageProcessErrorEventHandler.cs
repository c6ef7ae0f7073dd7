/*
 * Handler type accepted by IMessageRouter's Subscribe and UnsubscribeMessageProcessError methods.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void MessageProcessErrorEventHandler(object sender, MessageProcessErrorEventArgs e);

}
