// Stand-in for Prism.Events (Prism.Core): identifies one subscription.
namespace Prism.Events
{
    public sealed class SubscriptionToken
    {
    }
}
