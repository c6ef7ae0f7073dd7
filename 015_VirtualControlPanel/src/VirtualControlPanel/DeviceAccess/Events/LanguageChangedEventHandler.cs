/*
 * Event handler signature taking a sender and a LanguageChangedEvent.
 */
namespace VirtualControlPanel.DeviceAccess.Events
{
    public delegate void LanguageChangedEventHandler(object sender, LanguageChangedEvent e);

}
