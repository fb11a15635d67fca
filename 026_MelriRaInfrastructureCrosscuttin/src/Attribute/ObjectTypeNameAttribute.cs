using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// The name a stored object's type goes by, kept apart from the class name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ObjectTypeNameAttribute : System.Attribute
    {
        public ObjectTypeNameAttribute(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }
}
