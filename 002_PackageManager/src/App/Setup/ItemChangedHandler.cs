/*
 * Handler for item changes that receives CancelRequestedEventArgs and no sender.
 */
namespace App.Setup
{
    internal delegate void ItemChangedHandler(CancelRequestedEventArgs e);
}
