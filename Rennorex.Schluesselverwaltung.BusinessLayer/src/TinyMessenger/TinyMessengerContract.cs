/*
 * Contracts only, with no implementations: a message exposes its sender, and a subscription has a
 * token, a delivery check and Deliver. A proxy delivers a message to a given subscription.
 */
namespace TinyMessenger
{
    public interface ITinyMessage
    {
        object Sender { get; }
    }

    public interface ITinyMessageSubscription
    {
        TinyMessageSubscriptionToken SubscriptionToken { get; }
        void Deliver(ITinyMessage message);
        bool ShouldAttemptDelivery(ITinyMessage message);
    }

    public interface ITinyMessageProxy
    {
        void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);
    }
}
