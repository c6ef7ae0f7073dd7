/*
 * Handler for ISubItem.SubItemStateChangedEvent, which receives SubItemStateChangedEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void SubItemStateChangedEventHandler(SubItemStateChangedEventArgs e);
}
