/*
 * One planned package: its type, container, Id and the EPlanningAction chosen for it.
 */
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.PackageContainers
{
    public interface IPlannedPackage
    {
        EPackage Type { get; }
        EContainerType ContainerType { get; }
        string Id { get; }
        EPlanningAction Action { get; }
    }
}
