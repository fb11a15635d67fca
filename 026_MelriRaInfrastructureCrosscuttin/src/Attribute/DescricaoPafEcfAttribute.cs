using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Text that the PAF-ECF files and messages write for an enum value; HelperEnum reads it back by
    /// value, and gives the value's name where there is none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class DescricaoPafEcfAttribute : System.Attribute
    {
        public DescricaoPafEcfAttribute(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; }
    }
}
