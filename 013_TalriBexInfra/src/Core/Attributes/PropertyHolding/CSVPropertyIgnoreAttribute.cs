using System;

namespace TalriBex.Infra.Core.Attributes.PropertyHolding
{
    /// <summary>
    /// Marks a property that is not written to the CSV.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CSVPropertyIgnoreAttribute : Attribute
    {
    }
}
