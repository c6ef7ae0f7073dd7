/*
 * Concrete sub-item that passes all seven constructor arguments unchanged to BaseSubItem and adds
 * no state or behavior; initialState becomes its installed flag.
 */
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Models
{
    public class ExeSubItem : BaseSubItem
    {
        public ExeSubItem(string id, string refPackageId, bool userable, bool isSupported, bool initialState, bool hasRelated, EPackage packageType)

            :
        base(id, refPackageId, userable, isSupported, initialState, hasRelated, packageType)
        {
        }
    }
}
