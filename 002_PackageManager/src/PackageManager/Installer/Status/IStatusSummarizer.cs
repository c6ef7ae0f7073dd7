using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.Installer.Status
{
    /// <summary>
    /// Sums up the bundle's status for one package; registered in the container beside the
    /// detector, planner and executor.
    /// </summary>
    public interface IStatusSummarizer : IConstant
    {
    }
}
