using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Text shown for an enum value or member; HelperEnum reads it back by value.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class DescricaoAttribute : System.Attribute
    {
        public DescricaoAttribute(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; }
    }
}
