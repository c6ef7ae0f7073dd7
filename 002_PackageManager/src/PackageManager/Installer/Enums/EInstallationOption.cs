/*
 * Installation scope choice; None and Default are distinct from Full, Standard and Custom.
 */
namespace PackageManager.Installer.Enums
{
    public enum EInstallationOption
    {
        Full,
        Standard,
        Custom,
        None,
        Default,
    }
}
