/*
 * Prism pub-sub event type with a bool payload that adds no members.
 */
using Prism.Events;

namespace PackageManager.GUI.Events.EventAggregator
{
  public class OnClosingEvent : PubSubEvent<bool> { }
}
