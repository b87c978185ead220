/*
 * Concrete message that carries a TinyUpdateDefaultMessage as its content.
 */
namespace TinyMessenger
{
    public class TinyUpdateMessage : GenericTinyMessage<TinyUpdateDefaultMessage>
    {
        public TinyUpdateMessage(object sender, TinyUpdateDefaultMessage content) : base(sender, content)
        {
        }
    }
}
