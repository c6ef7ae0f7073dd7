/*
 * Handler type with sender and CommunicationReadyEvent; IDeviceAccess.ReadyToUse uses it.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void CommunicationReadyEventHandler(object sender, CommunicationReadyEvent e);

}
