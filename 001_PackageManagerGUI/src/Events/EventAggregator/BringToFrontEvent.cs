/*
 * Prism pub-sub event type with a bool payload; it declares no members of its own.
 */
using Prism.Events;

namespace PackageManager.GUI.Events.EventAggregator
{
  public class BringToFrontEvent : PubSubEvent<bool> { }
}
