/*
 * Handler for progress within a single package, via IExecutor.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void ExecutePackageProgressChangedEventHandler(ExecutePackageProgressChangedEventArgs e);
}
