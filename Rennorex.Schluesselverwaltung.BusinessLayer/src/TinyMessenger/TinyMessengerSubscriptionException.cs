/*
 * Exception for a subscription that could not be added. Both constructors build the text from the
 * message type and the reason in the current culture, for example "Unable to add subscription for
 * <type> : <reason>". The second constructor also wraps an inner exception.
 */
namespace TinyMessenger
{
    using System;

    [Serializable]
    public class TinyMessengerSubscriptionException : Exception
    {
        private const string ERRORTEXT = "Unable to add subscription for {0} : {1}";

        public TinyMessengerSubscriptionException(Type messageType, string reason)
            : base(string.Format(System.Globalization.CultureInfo.CurrentCulture, ERRORTEXT, messageType, reason))
        {
        }

        public TinyMessengerSubscriptionException(Type messageType, string reason, Exception innerException)
            : base(string.Format(System.Globalization.CultureInfo.CurrentCulture, ERRORTEXT, messageType, reason), innerException)
        {
        }
    }
}
