/*
 * Handler signature receiving the sender and a FoundIEEEDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundIEEEDevicesEventHandler(object sender, FoundIEEEDevicesEvent e);
}
