using FenleVik.CoreHelpers.BootstrapCore;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Status
{
    /// <summary>
    /// Sums up the bundle's status for one package; registered in the container beside the
    /// detector, planner and executor.
    /// </summary>
    public interface IStatusSummarizer : IConstant
    {
        bool CanHandlePackage(EPackage package);
    }
}
