/*
 * Handler for IExecutor.ExecuteOverallProgressChangedEvent, for overall execution progress.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void ExecuteOverallProgressChangedEventHandler(ExecuteOverallProgressChangedEventArgs e);
}
