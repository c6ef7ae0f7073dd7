/*
 * Setup item whose container type is always EXE; callers supply only the package value.
 */
using PackageManager.Installer.Enums;

namespace App.Setup.Packages {

    internal class ExePackage2 : global::App.Setup.PackageItemBase {
        #region Constructors

        public ExePackage2( EPackage package)
            : base( package, EContainerType.EXE) {
        }
        #endregion
    }
}
