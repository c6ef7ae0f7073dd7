/*
 * Item event handler that takes a sender and a StateHolder argument.
 */
namespace App.Setup
{
    internal delegate void ItemEventHandler(object sender, StateHolder e);
}
