/*
 * Handler for IExecutor.ExecutePackageStartEvent, raised when one package starts executing.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void ExecutePackageStartEventHandler(ExecutePackageStartEventArgs e);
}
