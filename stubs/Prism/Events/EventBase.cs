// Stand-in for Prism.Events (Prism.Core): base of the events the aggregator hands out.
namespace Prism.Events
{
    public abstract class EventBase
    {
    }
}
