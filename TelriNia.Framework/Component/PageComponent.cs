namespace TelriNia.Framework.Component
{
    /// <summary>
    /// Result counts of a paged query.
    /// </summary>
    public class PageComponent
    {
        public int Records { get; set; }
    }
}
