namespace TelriNia.Framework.Component
{
    /// <summary>
    /// A component identified by a record id.
    /// </summary>
    public interface IComponentId
    {
        int Id { get; set; }
    }
}
