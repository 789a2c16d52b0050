namespace TelriNia.Framework.Component
{
    /// <summary>
    /// Outcome of reading a request parameter; only OK means the value came from the request.
    /// </summary>
    public enum HttpParamStateType
    {
        /// <summary>Missing or empty.</summary>
        None = 0,
        /// <summary>Present and passed its type, length, range and validator checks.</summary>
        OK = 1,
        /// <summary>Wrong type or format, or refused by the validator.</summary>
        Invalid = 2,
        /// <summary>Length or value outside the allowed range.</summary>
        OutOfRange = 3
    }
}
