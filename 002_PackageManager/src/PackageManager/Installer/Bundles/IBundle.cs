/*
 * Describes the bundle the setup code drives. It raises lifecycle events and exposes its argument
 * helper, IBAModel, detector, planner, executor and status summarizer. It reports bundle facts
 * such as mode, success, per-machine scope, paths, name and version. Its commands run from Detect,
 * Plan and Execute through Cancel, restart and launch. Plan and IsRelationUpgrade have the same
 * signatures as members of IBAModel.
 */
using Microsoft.Deployment.WindowsInstaller;
using PackageManager.Installer;
using System;
using PackageManager.Installer.Arguments;
using PackageManager.Installer.Models;
using PackageManager.Installer.Enums;
using PackageManager.Installer.Planners;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Executors;
using PackageManager.Installer.Status;
using PackageManager.Installer.Events;
using PackageManager.Installer.Engine;
using System.Windows;

using FenleVik.CoreHelpers.BootstrapCore;

namespace PackageManager.Installer.Bundles
{
    public interface IBundle : IConstant
    {
        #region events
        event InstallationBeginEventHandler InstallationBeginEvent;
        event InstallationCompleteEventHandler InstallationCompleteEvent;

        event InstallationFailedEventHandler InstallationFailedEvent;
        event BundleErrorEventHandler BundleErrorEvent;

        event StartApplyingEventHandler StartApplyingEvent;

        event UserCancelEventHandler UserCancelEvent;
        event JobDoneEventHandler JobDoneEvent;
        #endregion
        #region accessors
        IArgument ArgumentHelper
        {
            get;
        }
        IBAModel BAModel
        {
            get;
        }
        IDetector Detector
        {
            get;
        }
        IPlanner Planner
        {
            get;
        }
        IExecutor Executor
        {
            get;
        }
        IStatusSummarizer StatusSummarizer
        {
            get;
        }
        EActionMode Mode
        {
            get;
        }
        bool InstallationSucceeded
        {
            get;
        }
        bool PerMachine
        {
            get;
        }
        string InstallationPath
        {
            get;
        }
        string DocumentationPath
        {
            get;
        }
        string FenleVikFolder
        {
            get;
        }
        string Name
        {
            get;
        }
        Version Version
        {
            get;
        }
        #endregion
        /// <summary>
        /// InstallationPath has only a getter, so this method is the interface's one way to change
        /// it.
        /// </summary>
        void SetInstallationPath(string path);
        void Plan(EActionMode action);
        void Detect();
        void Execute();
        void LogMessage(string message);
        /// <summary>
        /// The ECanceledBy value tells apart a cancel by the user, the system or the installer.
        /// UserCancelEvent above is a separate notification.
        /// </summary>
        void Cancel(ECanceledBy cancelBy);
        void SignalDone();

        /// <summary>
        /// These three removals each have a detector query of matching name:
        /// HasOldUSBVersionInstalled, IsWinpcapInstalled and IsIVISharedComponentInstalled.
        /// </summary>
        void UninstallOldUSB();
        void UninstallWinpcap();
        void UninstallIVISharedComponent();

        void Restart();
        void LaunchFromSystem();
        bool IsRelationUpgrade();
    }
}
