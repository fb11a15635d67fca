namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// Marks a member that never returns null, such as a DTO's ToText built from its parts.
    /// </summary>
    public class AlwaysNotNullAttribute : System.Attribute
    {
        // Metadata only: nothing reads it at run time.
    }
}
