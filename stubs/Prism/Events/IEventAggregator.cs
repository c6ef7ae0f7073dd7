// Stand-in for Prism.Events (Prism.Core): the event aggregator interface.
namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : new();
    }
}
