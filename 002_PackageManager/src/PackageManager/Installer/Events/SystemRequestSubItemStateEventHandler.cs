/*
 * Unlike most handlers here, this one takes a sender plus SystemRequestSubItemStateEventArgs.
 */
namespace PackageManager.Installer.Events
{
    public delegate void SystemRequestSubItemStateEventHandler(object sender, SystemRequestSubItemStateEventArgs e);
}
