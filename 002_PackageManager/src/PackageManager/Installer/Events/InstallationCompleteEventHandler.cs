/*
 * Handler for IBundle.InstallationCompleteEvent, which receives only
 * InstallationCompleteEventArgs.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void InstallationCompleteEventHandler(InstallationCompleteEventArgs installationCompleteEvent);
}
