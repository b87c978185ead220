/*
 * Token for one subscription. It holds the hub weakly and remembers the message type. Disposing it
 * unsubscribes from that hub through reflection, or does nothing if the hub has already been
 * collected.
 */
namespace TinyMessenger
{
    using System;

    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        private WeakReference myHub;
        private Type myMessageType;

        public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
        {
            if (hub == null)
            {
                throw new ArgumentNullException("hub");
            }

            // A null messageType also fails this check, so it throws ArgumentOutOfRangeException
            // as well.
            if (!typeof(ITinyMessage).IsAssignableFrom(messageType))
            {
                throw new ArgumentOutOfRangeException("messageType");
            }

            myHub = new WeakReference(hub);
            myMessageType = messageType;
        }

        public void Dispose()
        {
            if (myHub.IsAlive)
            {
                if (myHub.Target is ITinyMessengerHub hub)
                {
                    // Looks up the Unsubscribe overload that takes a token, closes it over the
                    // stored message type, and calls it.
                    typeof(ITinyMessengerHub).GetMethod("Unsubscribe", new[] { typeof(TinyMessageSubscriptionToken) })
                        .MakeGenericMethod(myMessageType)
                        .Invoke(hub, new object[] { this });
                }
            }

            GC.SuppressFinalize(this);
        }
    }
}
