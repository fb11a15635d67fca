using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Short text shown for an enum value, beside its Descricao; HelperEnum reads it back by value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DescricaoCurtaAttribute : System.Attribute
    {
        public DescricaoCurtaAttribute(string descricaoCurta)
        {
            DescricaoCurta = descricaoCurta;
        }

        public string DescricaoCurta { get; }
    }
}
