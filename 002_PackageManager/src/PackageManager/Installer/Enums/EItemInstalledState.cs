/*
 * Installed state of an item, as held in IItem.ItemInstalledState.
 */
namespace PackageManager.Installer.Enums
{
    public enum EItemInstalledState
    {
        Installed,
        PartiallyInstalled,
        ShouldUpgraded,
        NotInstalled,
        ToRemove,
    }
}
