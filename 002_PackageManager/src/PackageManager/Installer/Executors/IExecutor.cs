/*
 * Exposes execution progress and results. Events cover each package's start, progress and end,
 * overall progress and completion. The interface also offers IsExecuting, FinalResult and
 * per-package IExecutedPackage records keyed by EPackage, and GetFailedPackages lists the types of
 * failed packages.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.PackageContainers;
using System.Collections.Generic;

using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.Installer.Executors
{
    public interface IExecutor : IConstant
    {
        IEnumerable<EPackage> GetFailedPackages();

        event ExecutePackageProgressChangedEventHandler ExecutePackageProgressChangedEvent;
        event ExecuteOverallProgressChangedEventHandler ExecuteOverallProgressChangedEvent;
        event ExecutePackageStartEventHandler ExecutePackageStartEvent;
        event ExecutePackageEndEventHandler ExecutePackageEndEvent;
        event ExecutedEventHandler ExecutedEvent;
        /// <summary>
        /// EResult allows only two outcomes, Succeeded or Failed.
        /// </summary>
        EResult FinalResult { get; }
        bool IsExecuting
        {
            get;
        }
        IDictionary<EPackage, IExecutedPackage> ExecutedPackages
        {
            get;
        }
    }

}
