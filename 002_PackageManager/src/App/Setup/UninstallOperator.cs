/*
 * Runs a silent uninstall. It plans removal when the product is installed. It also plans removal
 * when a higher version is detected, provided the bundle is installed and IsRelationUpgrade
 * returns true. All other states throw, and the base class Start logs them and ends the run.
 */
using System;
using App.Strings;
using PackageManager.Installer.Bundles;
using PackageManager.Installer.Enums;

namespace App.Setup
{
    internal class UninstallOperator : OperatorBase
    {
        public UninstallOperator(IBundle bundle) : base(bundle, EActionMode.Uninstall)
        {
        }

        protected override void ApplyState(EState state)
        {
            switch (state)
            {
                case PackageManager.Installer.Enums.EState.Installed:
                {
                    bundle.Plan(EActionMode.Uninstall);
                    break;
                }
                case PackageManager.Installer.Enums.EState.HigherInstalled:
                {
                    // Both conditions are required. For example, a higher version with
                    // BundleInstalled false throws, and the && skips calling IsRelationUpgrade in
                    // that case.
                    if (bundle.Detector.BundleInstalled && bundle.IsRelationUpgrade())
                    {
                        bundle.Plan(EActionMode.Uninstall);
                    }
                    else
                    {
                        throw new Exception(StringTable.CachedText169());    
                    }
                    
                    break;
                }
                case PackageManager.Installer.Enums.EState.LowerInstalled:
                {
                    throw new Exception(StringTable.CachedText170());
                }
                case PackageManager.Installer.Enums.EState.NotPresented:
                {
                    throw new Exception(StringTable.CachedText171());
                }
                default:
                {
                    throw new Exception(StringTable.CachedText165());
                }
            }
        }
    }
}
