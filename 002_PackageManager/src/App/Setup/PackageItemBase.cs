/*
 * Abstract base for setup items that records which package an item is and what container type it
 * ships in. Both values are set once by the constructor and exposed as read-only properties.
 */
using PackageManager.Installer.Enums;

namespace App.Setup {
    internal abstract class PackageItemBase : IPackageRef {

        #region Attributes

        private EPackage package;
        private EContainerType containerType;
        #endregion

        #region Properties
        public EPackage Package {
            get {
                return this.package;
            }
            private set {
                this.package = value;
            }
        }

        public EContainerType ContainerType {
            get {
                return this.containerType;
            }
            private set {
                this.containerType = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Subclasses pass their own fixed container type here, so callers choose only the package.
        /// </summary>
        public PackageItemBase
        (
            EPackage package,
            EContainerType containerType
        ) {
            this.Package = package;
            this.ContainerType = containerType;
        }
        #endregion
    }
}
