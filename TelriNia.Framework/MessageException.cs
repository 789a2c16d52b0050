namespace TelriNia.Framework
{
    /// <summary>
    /// A message for the user (Kind="Message"); the type value names the message.
    /// </summary>
    public class MessageException<T> : ExceptionBase
    {
        public MessageException(T value, string message, bool isRedirect)
            : base("Message", value.ToString(), message, isRedirect)
        {
        }
    }
}
