/*
 * Handler signature receiving the sender and an InterfaceChangedEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void InterfaceChangedEventHandler(object sender, InterfaceChangedEvent e);
}
