/*
 * Action planned for each package; here None is 0, unlike in EActionMode.
 */
namespace PackageManager.Installer.Enums
{
    public enum EPlanningAction
    {
        None,
        Upgrade,
        Install,
        Modify,
        Uninstall,
        Repair
    }
}
