/*
 * Same two read-only members as IPackageDescriptor, declared in reverse order.
 */
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal interface IPackageRef
    {
        EPackage Package { get; }
        EContainerType ContainerType { get; }
    }
}
