/*
 * Handler type with sender and FatalErrorEvent; IDeviceAccess.FatalError uses it.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void FatalErrorEventHandler(object sender, FatalErrorEvent e);

}
