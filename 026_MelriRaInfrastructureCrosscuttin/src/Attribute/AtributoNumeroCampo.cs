using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Number of the field that a record property writes, such as "03".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class AtributoNumeroCampo : System.Attribute
    {
        public AtributoNumeroCampo(string numeroCampo)
        {
            NumeroCampo = numeroCampo;
        }

        public string NumeroCampo { get; }
    }
}
