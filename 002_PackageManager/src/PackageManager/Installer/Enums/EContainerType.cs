/*
 * Container format of a package: EXE, MSI, MSP or MSU.
 */
namespace PackageManager.Installer.Enums
{
    public enum EContainerType
    {
        EXE,
        MSI,
        MSP,
        MSU,
    }
}
