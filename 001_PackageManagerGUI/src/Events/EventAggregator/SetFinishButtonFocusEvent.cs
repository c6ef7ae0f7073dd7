/*
 * Another Prism pub-sub event type that carries a bool payload and adds no members.
 */
using Prism.Events;

namespace PackageManager.GUI.Events.EventAggregator
{
  public class SetFinishButtonFocusEvent : PubSubEvent<bool> { }
}
