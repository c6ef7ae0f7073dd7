/*
 * Handler signature receiving the sender and a ResourceChangedEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void ResourceChangedEventHandler(object sender, ResourceChangedEvent e);
}
