using System;

namespace MelriRa.Infrastructure.Crosscutting.Nullable.Attributes
{
    /// <summary>
    /// Marks a DTO member whose value is its type's default, or the one the named Null class holds.
    /// </summary>
    public class DefaultValueAttribute : System.Attribute
    {
        public DefaultValueAttribute()
        {
        }

        public DefaultValueAttribute(Type tipoNulo)
        {
            TipoNulo = tipoNulo;
        }

        public Type TipoNulo { get; }
    }
}
