/*
 * Package descriptor whose container type is always EXE.
 */
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal class ExePackage : ContainerPackageBase
    {
        public ExePackage(EPackage package) : base(package, EContainerType.EXE)
        {
        }
    }
}
