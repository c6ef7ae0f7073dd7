/*
 * Handler signature receiving the sender and a FoundEtherCATDevicesEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void FoundEtherCATDevicesEventHandler(object sender, FoundEtherCATDevicesEvent e);
}
