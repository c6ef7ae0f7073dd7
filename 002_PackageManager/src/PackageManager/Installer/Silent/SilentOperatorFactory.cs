/*
 * Maps the bundle's requested action mode to an install, uninstall or repair operator, so callers
 * must check the result for null. Any other mode, including modify, returns null. Constructing an
 * operator subscribes it to bundle events and can throw when a downgrade is detected.
 */
using App.Setup;
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Silent
{
    public static class SilentOperatorFactory
    {
        public static ISilentOperator CreateOperator(Bundles.IBundle bundle)
        {
            switch (bundle.ArgumentHelper.ActionMode)
            {
                case EActionMode.Install:
                    {
                        return new InstallOperator(bundle);
                    }
                case EActionMode.Uninstall:
                    {
                        return new UninstallOperator(bundle);
                    }
                case EActionMode.Repair:
                    {
                        return new RepairOperator(bundle);
                    }
            }

            return null;
        }
    }
}
