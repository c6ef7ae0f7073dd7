/*
 * A sub-item ties itself to one EPackage through PackageType and RefPackageId. It has a settable
 * Requested flag and read-only Installed, HasRelated, IsSupported and Userable values. User
 * requests enter through FireOnUserRequestSubItemStateEvent, and changes are raised on
 * SubItemStateChangedEvent. IStateResolver takes these sub-items as input.
 */
using PackageManager.Installer.Events;
using Microsoft.Deployment.WindowsInstaller;
using PackageManager.Installer.Enums;
using PackageManager.Installer.PackageContainers;

namespace PackageManager.Installer.Models
{
    public interface ISubItem
    {
        string Id { get; }
        string RefPackageId { get; }
        bool Requested { get; set; }
        event SubItemStateChangedEventHandler SubItemStateChangedEvent;
        void FireOnUserRequestSubItemStateEvent(UserRequestSubItemStateEventArgs e);
        bool HasRelated
        {
            get;
        }
        bool Installed
        {
            get;
        }
        bool IsSupported
        {
            get;
        }
        bool Userable
        {
            get;
        }
        EPackage PackageType
        {
            get;
        }
    }
}
