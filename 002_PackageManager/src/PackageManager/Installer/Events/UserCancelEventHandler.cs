/*
 * Handler for IBundle.UserCancelEvent, which receives only UserCancelEventArgs.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void UserCancelEventHandler(UserCancelEventArgs e);
}
