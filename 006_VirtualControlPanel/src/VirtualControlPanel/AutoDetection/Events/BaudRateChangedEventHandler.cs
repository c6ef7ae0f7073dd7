/*
 * Handler signature receiving the sender and a BaudRateChangedEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void BaudRateChangedEventHandler(object sender, BaudRateChangedEvent e);
}
