/*
 * Handler signature receiving the sender and a DeviceFoundEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void DeviceFoundEventHandler(object sender, DeviceFoundEvent e);
}
