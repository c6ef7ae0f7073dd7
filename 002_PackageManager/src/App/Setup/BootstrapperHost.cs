/*
 * Wraps the WiX bootstrapper application so the rest of the installer can drive its engine through
 * IBAModel: detection, planning, applying, elevation, logging, variables and quitting. Every
 * engine call goes through GetApplication, which returns the object stored by the constructor. The
 * window handle stored by SetWindowHandle is passed to Apply and Elevate, and IntPtr.Zero is
 * passed until it is set. The exit code given to SetExitCode is what Quit logs and hands to the
 * engine; it is 0 if never set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using App.Strings;
using PackageManager.Installer.Engine;
using FenleVik.CoreHelpers.BootstrapCore;
using WindowsInstaller = Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace App.Setup
{
    internal class BootstrapperHost : IBAModel, IConstant
    {
        #region  Fields

        /// <summary>
        /// Owner window handle passed to the engine by Apply and Elevate; IntPtr.Zero until
        /// SetWindowHandle runs.
        /// </summary>
        private IntPtr _intPtr;
        private WindowsInstaller.BootstrapperApplication _application;
        private int _exitCode;

        #endregion
        #region  Constructor
        public BootstrapperHost(WindowsInstaller.IBootstrapperApplication baseApplication)
        {
            // The as-cast stores null when the passed object is not a BootstrapperApplication.
            SetApplication(baseApplication as WindowsInstaller.BootstrapperApplication);
            _intPtr = IntPtr.Zero;
        }
        #endregion
        #region Properties
        public WindowsInstaller.BootstrapperApplication GetApplication()
        {
            return _application;
        }

        private void SetApplication(WindowsInstaller.BootstrapperApplication application)
        {
            _application = application;
        }

        public int GetExitCode()
        {
            return _exitCode;
        }

        public void SetExitCode(int exitCode)
        {
            _exitCode = exitCode;
        }

        #endregion



        /// <summary>
        /// WindowInteropHelper.Handle is IntPtr.Zero until the window's native handle exists, so
        /// call this once the view has been shown.
        /// </summary>
        public void SetWindowHandle(Window view)
        {
            _intPtr = new WindowInteropHelper(view).Handle;
        }

        private void Plan(WindowsInstaller.LaunchAction action)
        {
            GetApplication().Engine.Plan(action);
        }

        private void ApplyInternal()
        {
            GetApplication().Engine.Apply(_intPtr);
        }


        public void LogMessage(string message)
        {
            GetApplication().Engine.Log(WindowsInstaller.LogLevel.Standard, message);
        }


        public void SetBurnVariable(string variableName, string value)
        {
            GetApplication().Engine.StringVariables[variableName] = value;
        }

        public string GetStringVariable(string variableName)
        {
            return GetApplication().Engine.StringVariables[variableName];
        }
        /// <summary>
        /// Unlike GetStringVariable, any exception from the lookup is swallowed and null is
        /// returned.
        /// </summary>
        public object GetVariables(string variableName)
        {
            try
            {
                return GetApplication().Engine.StringVariables[variableName];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the lookup fails; PackageDetector.Init relies on
        /// this to leave the current bundle version unset.
        /// </summary>
        public Version GetVersion(string verionName)
        {
            try
            {
                return GetApplication().Engine.VersionVariables[verionName];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Quits with the value last given to SetExitCode, so set it before calling; the logged
        /// line is a fixed prefix followed by that code.
        /// </summary>
        public void Quit()
        {
            LogMessage(StringTable.CachedText108() + GetExitCode().ToString());
            GetApplication().Engine.Quit(GetExitCode());
        }

        public void Detect()
        {
            GetApplication().Engine.Detect();
        }

        public IEnumerable<string> GetCommandLineArgs()
        {
            return GetApplication().Command.GetCommandLineArgs();
        }

        /// <summary>
        /// Maps the app's action mode to an engine launch action; Upgrade has no launch action of
        /// its own and is planned as Install, and any unlisted mode plans nothing and raises no
        /// error.
        /// </summary>
        public void Plan(PackageManager.Installer.Enums.EActionMode action)
        {
            WindowsInstaller.LaunchAction? wsLaunchAction = null;
            switch (action)
            {
                case PackageManager.Installer.Enums.EActionMode.Install:
                    wsLaunchAction = WindowsInstaller.LaunchAction.Install;
                    break;
                case PackageManager.Installer.Enums.EActionMode.Modify:
                    wsLaunchAction = WindowsInstaller.LaunchAction.Modify;
                    break;
                case PackageManager.Installer.Enums.EActionMode.Repair:
                    wsLaunchAction = WindowsInstaller.LaunchAction.Repair;
                    break;
                case PackageManager.Installer.Enums.EActionMode.Upgrade:
                    wsLaunchAction = WindowsInstaller.LaunchAction.Install;
                    break;
                case PackageManager.Installer.Enums.EActionMode.Uninstall:
                    wsLaunchAction = WindowsInstaller.LaunchAction.Uninstall;
                    break;
            }

            if (wsLaunchAction != null)
            {
                Plan(wsLaunchAction.Value);
            }
        }
        public void Apply()
        {
            ApplyInternal();
        }
        public bool Elevate()
        {
            // Returns the engine's result directly, using the same owner window handle as Apply.
            return GetApplication().Engine.Elevate(_intPtr);
        }

        /// <summary>
        /// True when the engine command line reports a related bundle of relation type Upgrade.
        /// </summary>
        public bool IsRelationUpgrade()
        {
            return GetApplication().Command.Relation == WindowsInstaller.RelationType.Upgrade;
        }
    }
}
