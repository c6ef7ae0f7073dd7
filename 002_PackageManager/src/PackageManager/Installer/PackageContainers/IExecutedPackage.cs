/*
 * Result of running one package: its type, its Id and an EResult.
 */
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.PackageContainers
{

    public interface IExecutedPackage
    {
        EPackage Type { get;}
        EResult Result { get;}
        string Id { get; }
    }
}
