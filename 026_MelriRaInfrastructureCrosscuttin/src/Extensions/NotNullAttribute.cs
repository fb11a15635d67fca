namespace MelriRa.Infrastructure.Crosscutting.Extensions
{
    /// <summary>
    /// Marks a return value or member that never holds null.
    /// </summary>
    public class NotNullAttribute : System.Attribute
    {
        // Metadata only: nothing reads it at run time.
    }
}
