/*
 * Handler for IBundle.JobDoneEvent, which receives only JobDoneEventArgs.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void JobDoneEventHandler(JobDoneEventArgs e);
}
