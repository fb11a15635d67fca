using System;

namespace TalriBex.Infra.Core.Attributes.PropertyHolding
{
    /// <summary>
    /// Marks a list property whose every item takes the given number of CSV columns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CSVPropertyListNumberOfValuesAttribute : Attribute
    {
        public CSVPropertyListNumberOfValuesAttribute(int quantidade)
        {
            Quantidade = quantidade;
        }

        public int Quantidade { get; }
    }
}
