using System;

namespace TalriBex.Infra.Core.Attributes.PropertyHolding
{
    /// <summary>
    /// Marks a list property whose items are written as consecutive CSV columns from a position.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CSVPropertyListAttribute : Attribute
    {
        public CSVPropertyListAttribute(int posicao)
        {
            Posicao = posicao;
        }

        public int Posicao { get; }
    }
}
