/*
 * Setup item fixed to the MSI container type that also carries an optional sequence of features.
 */
using System.Collections.Generic;
using PackageManager.Installer.Enums;

namespace App.Setup.Packages {
    internal class MsiPackage2 : global::App.Setup.PackageItemBase {
        #region Attributes
        private readonly IEnumerable<EFeature> features;
        #endregion
        #region Properties

        public IEnumerable<EFeature> GetFeatures {
            get {
                return features;
            }
        }


        #endregion
        #region Constructors

        public MsiPackage2
        (
            EPackage package,
            IEnumerable<EFeature> features = null
        )
            : base( package, EContainerType.MSI ) {
            // A null argument becomes an empty list, so GetFeatures never returns null and can be
            // enumerated without checks.
            this.features = features ?? new List<EFeature>();
        }
        #endregion
    }
}
