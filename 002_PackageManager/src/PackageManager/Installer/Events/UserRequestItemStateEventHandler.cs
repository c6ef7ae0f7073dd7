/*
 * Signature for user item-state requests; IItem.FireOnUserRequestedItemStateEvent takes these
 * arguments.
 */
namespace PackageManager.Installer.Events
{
    public delegate void UserRequestItemStateEventHandler(UserRequestItemStateEventArgs e);
}
