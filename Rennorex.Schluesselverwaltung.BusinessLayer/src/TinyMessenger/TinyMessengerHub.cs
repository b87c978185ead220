/*
 * Keeps one locked list of subscriptions and delivers each published message synchronously to the
 * subscriptions whose message type matches. Subscribe wraps the handler in a WeakSubscription tied
 * to a new token, and Unsubscribe drops every entry with that token. Publish first prunes
 * subscriptions whose targets were collected. It then copies the matching ones under the lock and
 * hands each to DefaultTinyMessageProxy outside the lock, so a handler may subscribe or
 * unsubscribe during delivery without altering the list being walked.
 */
namespace TinyMessenger
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;

    /// <summary>
    /// The message bus: subscriptions per message type, delivered synchronously on the publisher's thread.
    /// </summary>
    public interface ITinyMessengerHub
    {
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;

        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;

        void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
    }

    public sealed class TinyMessengerHub : ITinyMessengerHub
    {
        private readonly List<ITinyMessageSubscription> mySubscriptions = new List<ITinyMessageSubscription>();

        /// <summary>
        /// The handler's target is held weakly, so a closed window that subscribed is not kept alive by the hub.
        /// </summary>
        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        {
            if (deliveryAction == null)
            {
                throw new ArgumentNullException("deliveryAction");
            }

            var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
            // List is not thread-safe, so every read or change of it takes this same lock.
            lock (mySubscriptions)
            {
                mySubscriptions.Add(new WeakSubscription<TMessage>(token, deliveryAction));
            }

            return token;
        }

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
        {
            if (subscriptionToken == null)
            {
                throw new ArgumentNullException("subscriptionToken");
            }

            lock (mySubscriptions)
            {
                // Tokens compare by reference; an unknown token removes nothing and does not
                // throw.
                mySubscriptions.RemoveAll(s => s.SubscriptionToken == subscriptionToken);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            List<ITinyMessageSubscription> current;
            lock (mySubscriptions)
            {
                // Static handlers have no target and count as alive forever, so only instance
                // handlers are pruned here.
                mySubscriptions.RemoveAll(s => s is IWeakSubscription weak && !weak.IsAlive);
                current = mySubscriptions.Where(s => s.ShouldAttemptDelivery(message)).ToList();
            }

            foreach (var subscription in current)
            {
                DefaultTinyMessageProxy.Instance.Deliver(message, subscription);
            }
        }

        private interface IWeakSubscription
        {
            bool IsAlive { get; }
        }

        private sealed class WeakSubscription<TMessage> : ITinyMessageSubscription, IWeakSubscription where TMessage : class, ITinyMessage
        {
            private readonly WeakReference myTarget;
            private readonly MethodInfo myMethod;

            public WeakSubscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction)
            {
                SubscriptionToken = token;
                // Only the target is kept, weakly, and not the delegate, so delivery lasts only as
                // long as something else keeps the target object alive.
                myTarget = deliveryAction.Target == null ? null : new WeakReference(deliveryAction.Target);
                myMethod = deliveryAction.Method;
            }

            public TinyMessageSubscriptionToken SubscriptionToken { get; }

            public bool IsAlive => myTarget == null || myTarget.IsAlive;

            /// <summary>
            /// The runtime type test lets a message of a derived type also reach subscribers of its
            /// base type.
            /// </summary>
            public bool ShouldAttemptDelivery(ITinyMessage message) => message is TMessage && IsAlive;

            public void Deliver(ITinyMessage message)
            {
                var target = myTarget?.Target;
                // A target collected after the snapshot was taken is skipped silently.
                if (myTarget != null && target == null)
                {
                    return;
                }

                try
                {
                    myMethod.Invoke(target, new object[] { message });
                }
                catch (TargetInvocationException e)
                {
                    // Rethrowing the inner exception with its stack makes the handler's own
                    // exception surface rather than the reflection wrapper.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
