/*
 * Operation the bundle runs; None is last, so its value is 5.
 */
namespace PackageManager.Installer.Enums
{
    public enum EActionMode
    {
        Install,
        Modify,
        Repair,
        Upgrade,
        Uninstall,
        None,
    }
}
