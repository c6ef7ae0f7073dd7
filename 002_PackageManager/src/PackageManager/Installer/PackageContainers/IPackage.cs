/*
 * Package identity shared by available and related packages: Id, EPackage type, container format,
 * version, architecture, and the caching and support flags.
 */
using Microsoft.Deployment.WindowsInstaller;
using PackageManager.Installer.Enums;
using System;

namespace PackageManager.Installer.PackageContainers
{
    public interface IPackage
    {
        bool Cache { get; }
        string Id { get;}
        EPackage Type { get;}
        EContainerType ContainerType { get;}
        Version Version { get;}
        EArchitector Architector { get;}
        bool IsSupported { get; }
    }
}
