using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Asks for one MongoDB index over several fields of the entity's collection, in the order
    /// given, under the name given; Unique refuses two documents with the same values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class CompoundIndexAttribute : System.Attribute
    {
        public CompoundIndexAttribute(string nome, params string[] campos)
        {
            Nome = nome;
            Campos = campos;
        }

        public string Nome { get; }

        public string[] Campos { get; }

        public bool Unique { get; set; }
    }
}
