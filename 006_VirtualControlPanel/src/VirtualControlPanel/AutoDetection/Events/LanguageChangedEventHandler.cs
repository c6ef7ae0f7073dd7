/*
 * Handler signature receiving the sender and a LanguageChangedEvent argument.
 */
namespace VirtualControlPanel.AutoDetection.Events
{
	public delegate void LanguageChangedEventHandler(object sender, LanguageChangedEvent e);
}
