/*
 * Target architecture of a package, with INDEPENDENT beside X86 and X64.
 */
namespace PackageManager.Installer.Enums
{
    public enum EArchitector
    {
        X86,
        X64,
        INDEPENDENT,
    }
}
