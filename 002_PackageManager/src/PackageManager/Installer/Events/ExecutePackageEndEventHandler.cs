/*
 * Handler for IExecutor.ExecutePackageEndEvent, raised when one package finishes.
 */
namespace PackageManager.Installer.Events
{
    public delegate void ExecutePackageEndEventHandler(ExecutePackageEndEventArgs e);
}
