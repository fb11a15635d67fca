using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Names the root class under which a type's instances are grouped.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class RootClassAttribute : System.Attribute
    {
        public RootClassAttribute(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }
}
