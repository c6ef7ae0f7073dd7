/*
 * Concrete sub-item that forwards its first seven arguments to BaseSubItem, so installed sets the
 * starting Installed and Requested values. It also keeps an EFeature value fixed at construction
 * and exposes it through FeatureType.
 */
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Models
{
    public class MsiSubItem : BaseSubItem
    {
        private readonly EFeature featureType;
        public MsiSubItem(string id, string refPackageId, bool userable, bool isSupported, bool installed, bool hasRelated, EPackage packageType, EFeature featureType)
            :
        base(id, refPackageId, userable, isSupported, installed, hasRelated, packageType)
        {
            this.featureType = featureType;
        }

        /// <summary>
        /// Property indicates subitem feature type
        /// </summary>
        public EFeature FeatureType
        {
            get
            {
                return this.featureType;
            }
        }
    }
}
