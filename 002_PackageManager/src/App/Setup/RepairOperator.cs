/*
 * Runs a silent repair. Only an installed product is planned for repair. Lower, higher, not
 * present and unlisted states each throw, and the base class logs the exception and ends the run.
 */
using System;
using App.Strings;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal class RepairOperator : OperatorBase
    {
        public RepairOperator(IBundle bundle) : base(bundle, EActionMode.Repair)
        {
        }

        protected override void ApplyState(EState state)
        {
            switch (state)
            {
                case PackageManager.Installer.Enums.EState.Installed:
                {
                    // The plan result arrives through the base class PlannedEvent handler, which
                    // executes the bundle on success.
                    bundle.Plan(EActionMode.Repair);
                    break;
                }
                case PackageManager.Installer.Enums.EState.LowerInstalled:
                {
                    throw new Exception(StringTable.CachedText166());
                }
                case PackageManager.Installer.Enums.EState.HigherInstalled:
                {
                    throw new Exception(StringTable.CachedText167());
                }
                case PackageManager.Installer.Enums.EState.NotPresented:
                {
                    throw new Exception(StringTable.CachedText168());
                }
                // States outside the four listed share the generic message that the install and
                // uninstall operators also use.
                default:
                {
                    throw new Exception(StringTable.CachedText165());
                }
            }
        }
    }
}
