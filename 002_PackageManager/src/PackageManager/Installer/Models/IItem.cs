/*
 * An item groups the sub-items added through AddSubItem and exposes its EItem type, a settable
 * Requested flag and a settable installed state. User requests come in through
 * FireOnUserRequestedItemStateEvent, and state changes go out through ItemStateChangedEvent.
 */
using PackageManager.Installer.Enums;
using PackageManager.Installer.Events;
using PackageManager.Installer.Models;
using System.Collections.Generic;

namespace PackageManager.Installer.Models
{
    public interface IItem
    {

        bool Requested { get; set; }

        event ItemStateChangedEventHandler ItemStateChangedEvent;

        void FireOnUserRequestedItemStateEvent(UserRequestItemStateEventArgs e);
        void AddSubItem(ISubItem subItem);
        IEnumerable<ISubItem> SubItems
        {
            get;
        }
        EItem ItemType
        {
            get;
        }
        EItemInstalledState ItemInstalledState
        {
            get;
            set;
        }
    }
}
