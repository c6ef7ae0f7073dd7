/*
 * Handler for IPlanner.PlannedEvent, which receives only PlannedEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void PlannedEventHandler(PlannedEventArgs e);
}
