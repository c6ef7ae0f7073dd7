/*
 * Wraps the WiX Burn bootstrapper engine. It covers logging, the detect, plan and apply phases,
 * quitting, elevation, binding a WPF window, command-line arguments, and reading and writing Burn
 * variables and versions. GetVariables returns object, so callers must cast the result.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;

using FenleVik.CoreHelpers.BootstrapCore;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Engine
{
    public interface IBAModel : IConstant
    {
        void LogMessage(string message);

        void Detect();
        void Quit();
        void Plan(EActionMode action);
        void Apply();
        bool Elevate();

        void SetWindowHandle(System.Windows.Window view);
        IEnumerable<string> GetCommandLineArgs();
        object GetVariables(string variableName);
        void SetBurnVariable(string variableName, string value);
        Version GetVersion(string verionName);
        bool IsRelationUpgrade();
    }
}
