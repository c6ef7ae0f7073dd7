/*
 * Abstract descriptor that pairs a package identifier with its container type. Both values are
 * fixed at construction and are read-only afterwards, and each subclass chooses the container
 * type.
 */
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal abstract class ContainerPackageBase : IPackageDescriptor
    {
        public ContainerPackageBase(EPackage package, EContainerType containerType)
        {
            ContainerType = containerType;
            Package = package;
        }

        public EContainerType ContainerType { get; }

        public EPackage Package { get; }
    }
}
