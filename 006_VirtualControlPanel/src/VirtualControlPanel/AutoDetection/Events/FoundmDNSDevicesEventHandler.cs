/*
 * Handler signature receiving the sender and a FoundmDNSDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundmDNSDevicesEventHandler(object sender, FoundmDNSDevicesEvent e);
}
