/*
 * Handler signature receiving the sender and an AdressChangedEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void AdressChangedEventHandler(object sender, AdressChangedEvent e);
}
