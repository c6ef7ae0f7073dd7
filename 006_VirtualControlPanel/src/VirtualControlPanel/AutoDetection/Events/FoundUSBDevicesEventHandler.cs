/*
 * Handler signature receiving the sender and a FoundUSBDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundUSBDevicesEventHandler(object sender, FoundUSBDevicesEvent e);
}
