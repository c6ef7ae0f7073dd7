/*
 * Handler signature receiving the sender and a FoundRSDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundRSDevicesEventHandler(object sender, FoundRSDevicesEvent e);
}
