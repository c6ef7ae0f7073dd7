/*
 * Handler for IBundle.InstallationFailedEvent, which receives only InstallationFailedEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void InstallationFailedEventHandler(InstallationFailedEventArgs e);
}
