/*
 * Handler signature receiving the sender and a FoundARPDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundARPDevicesEventHandler(object sender, FoundARPDevicesEvent e);
}
