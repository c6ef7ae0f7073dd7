/*
 * Who started a cancel, passed to IBundle.Cancel: user, system or installer.
 */
namespace PackageManager.Installer.Enums
{
    public enum ECanceledBy
    {
        User,
        System,
        Installer,
    }
}
