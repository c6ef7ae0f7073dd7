/*
 * Outcome of execution, per package and overall; Succeeded is 0.
 */
namespace PackageManager.Installer.Enums
{
    public enum EResult
    {
        Succeeded,
        Failed
    }
}
