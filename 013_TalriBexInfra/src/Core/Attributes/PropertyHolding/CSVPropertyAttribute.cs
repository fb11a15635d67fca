using System;

namespace TalriBex.Infra.Core.Attributes.PropertyHolding
{
    /// <summary>
    /// Marks a property written as one CSV column, by its position in the row.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CSVPropertyAttribute : Attribute
    {
        public CSVPropertyAttribute(int posicao)
        {
            Posicao = posicao;
        }

        public int Posicao { get; }
    }
}
