using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Marks a type or member that a code protector must leave as plain code; it carries no data
    /// and changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class DoNotVirtualizeAttribute : System.Attribute
    {
    }
}
