namespace TelriNia.Framework
{
    /// <summary>
    /// An error shown to the user (Kind="Error"); the type value names the error.
    /// </summary>
    public class ErrorException<T> : ExceptionBase
    {
        public ErrorException(T value, string message, bool isRedirect)
            : base("Error", value.ToString(), message, isRedirect)
        {
        }
    }
}
