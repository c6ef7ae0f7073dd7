/*
 * Handler for IBundle.InstallationBeginEvent, which receives only InstallationBeginEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void InstallationBeginEventHandler(InstallationBeginEventArgs installationBeginEvent);
}
