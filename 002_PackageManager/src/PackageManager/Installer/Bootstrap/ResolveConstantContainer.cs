/*
 * Supplies the fixed dependency registrations for the installer. Each entry maps one service
 * interface to its implementation with singleton lifetime, and a new list is built on every call.
 */
using System.Collections.Generic;

using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Enums;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using App.Setup;

using PackageManager.Installer.Bundles;
using PackageManager.Installer.Detectors;
using PackageManager.Installer.Engine;
using PackageManager.Installer.Executors;
using PackageManager.Installer.Planners;
using PackageManager.Installer.Status;

namespace PackageManager.Installer.Bootstrap
{
    public static class ResolveConstantContainer
    {
        public static IEnumerable<DynamicRegister> GetConstantRegisters(BootstrapperApplication bootstrapper)
        {
            // The first entry binds the running bootstrapper instance that was passed in, not a
            // type, so that object itself is what stands for IBootstrapperApplication. The other
            // entries pass implementation types, including OlderPackageFinder as the
            // IPackageFinder. All entries set isFirstRegistration to false.
            return new List<DynamicRegister>
            {
                new DynamicRegister(ERegister.Singleton, bootstrapper, typeof(IBootstrapperApplication), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(BundleController), typeof(IBundle), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(BootstrapperHost), typeof(IBAModel), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(PackageDetector), typeof(IDetector), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(InstallationPlanner), typeof(IPlanner), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(PackageExecutor), typeof(IExecutor), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(BootstrapHandler), typeof(IStatusSummarizer), isFirstRegistration: false),
                new DynamicRegister(ERegister.Singleton, typeof(OlderPackageFinder), typeof(IPackageFinder), isFirstRegistration: false)
            };
        }
    }
}
