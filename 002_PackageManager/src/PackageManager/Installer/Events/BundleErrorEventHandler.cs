/*
 * Handler for bundle errors; it takes only BundleErrorEventArgs and no sender.
 */
using PackageManager.Installer.Events;

namespace PackageManager.Installer.Events
{
    public delegate void BundleErrorEventHandler(BundleErrorEventArgs e);
}
