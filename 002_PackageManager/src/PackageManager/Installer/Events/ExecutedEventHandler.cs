/*
 * Handler for IExecutor.ExecutedEvent, which receives only ExecutedEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void ExecutedEventHandler(ExecutedEventArgs e);
}
