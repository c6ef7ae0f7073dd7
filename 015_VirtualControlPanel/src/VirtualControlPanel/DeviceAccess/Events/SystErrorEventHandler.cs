/*
 * Event handler signature taking a sender and a SystErrorEvent.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void SystErrorEventHandler(object sender, SystErrorEvent e);

}
