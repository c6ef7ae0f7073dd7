/*
 * Handler for IBundle.StartApplyingEvent, which receives only StartApplyingEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void StartApplyingEventHandler(StartApplyingEventArgs e);
}
