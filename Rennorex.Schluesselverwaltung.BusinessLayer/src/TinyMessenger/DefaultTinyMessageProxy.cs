/*
 * Default proxy that passes each message straight to its subscription's Deliver and does nothing
 * else. A single shared instance is available through Instance.
 */
namespace TinyMessenger
{
    public sealed class DefaultTinyMessageProxy : ITinyMessageProxy
    {
        private static readonly DefaultTinyMessageProxy MyInstance = new DefaultTinyMessageProxy();

        private DefaultTinyMessageProxy()
        {
        }

        public static DefaultTinyMessageProxy Instance
        {
            get { return MyInstance; }
        }

        public void Deliver(ITinyMessage message, ITinyMessageSubscription subscription)
        {
            subscription.Deliver(message);
        }
    }
}
