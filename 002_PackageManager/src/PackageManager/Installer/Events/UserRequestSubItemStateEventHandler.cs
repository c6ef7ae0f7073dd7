/*
 * Signature for user sub-item requests; ISubItem.FireOnUserRequestSubItemStateEvent takes these
 * arguments.
 */
namespace PackageManager.Installer.Events
{
    public delegate void UserRequestSubItemStateEventHandler(UserRequestSubItemStateEventArgs e);
}
