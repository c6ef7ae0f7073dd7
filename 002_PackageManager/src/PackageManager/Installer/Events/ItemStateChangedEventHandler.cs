/*
 * Handler for IItem.ItemStateChangedEvent, which receives ItemStateChangedEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void ItemStateChangedEventHandler(ItemStateChangedEventArgs e);
}
