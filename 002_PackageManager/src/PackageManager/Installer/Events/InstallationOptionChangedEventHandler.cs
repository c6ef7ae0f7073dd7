/*
 * Handler for IPlanner.InstallationOptionChangedEvent, which receives
 * InstallationOptionChangedEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void InstallationOptionChangedEventHandler(InstallationOptionChangedEventArgs e);
}
