/*
 * Turns the bootstrapper engine's command and the raw command-line strings into read-only setup
 * settings. The constructor lowercases and deduplicates the strings and takes the action mode and
 * silent flag from the engine command. It then rejects one conflicting combination of switches and
 * reads the remaining switches into the splash-screen, reset and installation-option values.
 * Callers can only read these values, because every setter is private or absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using App.Strings;

using PackageManager.Installer.Arguments;
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal class CommandLineArguments : IArgument
    {
        private bool isSplashScreenMode;
        private bool isReset;

        private EInstallationOption? installationOption;
        private readonly bool silentMode;
        private readonly EActionMode actionMode;

        public CommandLineArguments(Command command, IEnumerable<string> rawArgs)
        {
            // This must run first, because every later switch lookup compares against this
            // lowercased, deduplicated set. A switch therefore matches whatever its case and
            // however often it was passed.
            rawArgs = SanitizeArguments(rawArgs);

            // This is set before ValidateAction, which reads it back through the ActionMode
            // property.
            this.actionMode = GetActionMode(command.Action);
            this.silentMode = GetDisplayMode(command.Display);

            ValidateAction(rawArgs, ActionMode);
            ParseArguments(rawArgs);
        }

        public bool IsSplashScreenMode
        {
            get
            {
                return this.isSplashScreenMode;
            }

            private set
            {
                this.isSplashScreenMode = value;
            }
        }

        public bool IsReset
        {
            get
            {
                return this.isReset;
            }

            private set
            {
                this.isReset = value;
            }
        }

        public EInstallationOption? Option
        {
            get
            {
                return this.installationOption;
            }

            private set
            {
                this.installationOption = value;
            }
        }

        public bool SilentMode
        {
            get
            {
                return this.silentMode;
            }
        }

        public EActionMode ActionMode
        {
            get
            {
                return this.actionMode;
            }
        }

        private static IEnumerable<string> SanitizeArguments(IEnumerable<string> rawArgs)
        {
            HashSet<string> result = new HashSet<string>();
            // Null and empty strings are dropped. ToLower uses the current culture, so an argument
            // matches a switch only when the switch text equals the lowercased argument.
            var trimmedArgs = rawArgs.Where(x => !string.IsNullOrEmpty(x)).Select(x => x.ToLower());
            foreach(var arg in trimmedArgs)
            {
                result.Add(arg);
            }

            // A HashSet keeps no argument order, so callers can only test membership.
            // Enumerable.Contains does that through the set's own hash lookup.
            return result;
        }

        private static bool GetDisplayMode(Display display)
        {
            // Only the None and Embedded display modes count as silent. Any other display value,
            // such as Full, gives false.
            return display == Display.None || display == Display.Embedded;
        }

        private static EActionMode GetActionMode(LaunchAction launchAction)
        {
            switch (launchAction)
            {
                // An unknown launch action is treated as a plain install.
                case LaunchAction.Unknown:
                    return EActionMode.Install;
                case LaunchAction.Uninstall:
                    return EActionMode.Uninstall;
                case LaunchAction.Install:
                    return EActionMode.Install;
                case LaunchAction.Repair:
                    return EActionMode.Repair;
                // Any launch action not listed above maps to None.
                default:
                    return EActionMode.None;
            }
        }

        private static void ValidateAction(IEnumerable<string> rawArgs, EActionMode actionMode)
        {
            // This counts conflicting intents, and more than one aborts construction. Only install
            // mode can reach two. For example, install with both the ResourcePath and LogFileName
            // switches counts 2 and throws, while uninstall or repair counts at most 1 whatever
            // switches follow.
            int validations = 0;
            if (actionMode == EActionMode.Install && rawArgs.Contains(AppInfo.ResourcePath))
            {
                validations++;
            }

            if (actionMode == EActionMode.Install && rawArgs.Contains(AppInfo.LogFileName))
            {
                validations++;
            }

            if (actionMode == EActionMode.Uninstall)
            {
                validations++;
            }

            if (actionMode == EActionMode.Repair)
            {
                validations++;
            }

            if (validations > 1)
            {
                throw new Exception(StringTable.CachedText156());
            }
        }

        private void ParseArguments(IEnumerable<string> rawArgs)
        {
            this.isSplashScreenMode = !rawArgs.Contains(AppInfo.DataFolderName);
            this.isReset = rawArgs.Contains(AppInfo.ConfigFileName);

            // ResourcePath takes precedence over LogFileName. In install mode both cannot reach
            // this point together, but in uninstall or repair mode they can, and the option is
            // then Standard.
            if (rawArgs.Contains(AppInfo.ResourcePath))
            {
                this.installationOption = EInstallationOption.Standard;
            }
            else if (rawArgs.Contains(AppInfo.LogFileName))
            {
                this.installationOption = EInstallationOption.Full;
            }
            else
            {
                // Null means that no installation option was requested.
                this.installationOption = default(EInstallationOption?);
            }
        }
    }
}
