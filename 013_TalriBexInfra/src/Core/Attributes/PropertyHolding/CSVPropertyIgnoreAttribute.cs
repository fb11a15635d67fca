using System;

namespace TalriBex.Infra.Core.Attributes.PropertyHolding
{
    /// <summary>
    /// Marks a property, field or method whose value is not written to the CSV.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
    public class CSVPropertyIgnoreAttribute : Attribute
    {
    }
}
