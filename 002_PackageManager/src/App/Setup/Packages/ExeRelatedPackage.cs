/*
 * Describes an EXE package by type alone, taking its version from the PackageVersions table rather
 * than from the machine.
 */
using System;
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace App.Setup.Packages
{
    internal class ExeRelatedPackage : RelatedPackageBase, IExePackageRelated
    {
        public ExeRelatedPackage(EPackage type)
            : base(EContainerType.EXE)
        {
            Type = type;
            Version = PackageVersions.GetPackageVersion(Type);
        }
    }
}
