/*
 * Message that wraps a typed payload. Only subclasses can set Content again.
 */
namespace TinyMessenger
{
    public class GenericTinyMessage<TContent> : TinyMessageBase
    {
        public GenericTinyMessage(object sender, TContent content) : base(sender)
        {
            Content = content;
        }

        public TContent Content { get; protected set; }
    }
}
