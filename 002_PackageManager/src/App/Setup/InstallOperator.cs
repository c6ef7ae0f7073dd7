/*
 * Runs a silent install. It plans an installation only when the detector reports nothing present.
 * Every other detected state throws, and the base class Start catches the exception, logs it and
 * ends the run.
 */
using System;
using App.Strings;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal class InstallOperator : OperatorBase
    {
        public InstallOperator(IBundle bundle) : base(bundle, EActionMode.Install)
        {
        }

        protected override void ApplyState(EState state)
        {
            switch (state)
            {
                case EState.Installed:
                {
                    throw new Exception(StringTable.CachedText161());
                }
                case EState.LowerInstalled:
                {
                    throw new Exception(StringTable.CachedText162());
                }
                case PackageManager.Installer.Enums.EState.HigherInstalled:
                {
                    throw new Exception(StringTable.CachedText163());
                }
                case PackageManager.Installer.Enums.EState.NotPresented:
                {
                    // When the arguments carry no option, it falls back to Standard, so a run
                    // without an option behaves like an explicit Standard request.
                    var option = bundle.ArgumentHelper.Option ?? EInstallationOption.Standard;
                    switch (option)
                    {
                        case EInstallationOption.Full:
                        {
                            bundle.Planner.RequestInstallationOption(EInstallationOption.Full);
                            break;
                        }
                        case EInstallationOption.Standard:
                        {
                            bundle.Planner.RequestInstallationOption(EInstallationOption.Standard);
                            break;
                        }
                        case EInstallationOption.Custom:
                        {
                            // Custom throws before Plan is reached, so no plan is requested. An
                            // option value not listed in this switch skips the option request but
                            // still reaches Plan.
                            throw new Exception(StringTable.CachedText164());
                        }
                    }
                    // Planning finishes in the base class PlannedEvent handler, which executes the
                    // bundle on success and ends the wait on failure.
                    bundle.Plan(EActionMode.Install);
                    break;
                }
                default:
                {
                    throw new Exception(StringTable.CachedText165());
                }
            }
        }
    }
}
