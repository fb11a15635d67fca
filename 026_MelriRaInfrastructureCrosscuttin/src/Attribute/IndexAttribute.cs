using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Asks for a MongoDB index on the named field of the entity's collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class IndexAttribute : System.Attribute
    {
        public IndexAttribute(string campo)
        {
            Campo = campo;
        }

        /// <summary>
        /// On a property: the index is on the property itself.
        /// </summary>
        public IndexAttribute()
        {
        }

        public string Campo { get; }
    }
}
