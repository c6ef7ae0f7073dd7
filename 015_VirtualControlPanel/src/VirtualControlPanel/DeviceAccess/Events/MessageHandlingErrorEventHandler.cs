/*
 * Event handler signature taking a sender and MessageHandlingErrorEventArgs.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void MessageHandlingErrorEventHandler(object sender, MessageHandlingErrorEventArgs e);

}
