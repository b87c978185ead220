/*
 * Base for messages. It requires a non-null sender and holds it only through a weak reference, so
 * a message does not keep its sender alive.
 */
namespace TinyMessenger
{
    using System;

    public abstract class TinyMessageBase : ITinyMessage
    {
        private WeakReference mySender;

        protected TinyMessageBase(object sender)
        {
            if (sender == null)
            {
                throw new ArgumentNullException("sender");
            }

            mySender = new WeakReference(sender);
        }

        public object Sender
        {
            get
            {
                // Returns null once the sender has been garbage collected.
                return mySender != null ? mySender.Target : null;
            }
        }
    }
}
