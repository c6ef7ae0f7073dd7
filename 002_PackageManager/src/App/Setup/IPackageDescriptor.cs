/*
 * Pairs a package type with its container format, both read-only.
 */
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal interface IPackageDescriptor
    {
        EContainerType ContainerType { get; }
        EPackage Package { get; }
    }
}
