/*
 * Message that carries a typed payload along with a callback a receiver can call to cancel.
 */
namespace TinyMessenger
{
    using System;

    public class CancellableGenericTinyMessage<TContent> : TinyMessageBase
    {
        public CancellableGenericTinyMessage(object sender, TContent content, Action cancelAction)
            : base(sender)
        {
            Content = content;
            // A null cancelAction throws ArgumentNullException, so Cancel is never null after
            // construction.
            Cancel = cancelAction ?? throw new ArgumentNullException("cancelAction");
        }

        public Action Cancel { get; protected set; }

        public TContent Content { get; protected set; }
    }
}
