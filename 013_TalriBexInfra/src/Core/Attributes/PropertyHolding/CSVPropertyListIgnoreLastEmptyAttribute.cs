using System;

namespace TalriBex.Infra.Core.Attributes.PropertyHolding
{
    /// <summary>
    /// Marks a list property whose trailing empty columns, up to the given number, are not written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CSVPropertyListIgnoreLastEmptyAttribute : Attribute
    {
        public CSVPropertyListIgnoreLastEmptyAttribute(int quantidade)
        {
            Quantidade = quantidade;
        }

        public int Quantidade { get; }
    }
}
