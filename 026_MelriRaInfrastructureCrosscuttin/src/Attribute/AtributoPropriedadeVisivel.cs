using System;

namespace MelriRa.Infrastructure.Crosscutting.Attribute
{
    /// <summary>
    /// Marks a record property that is shown and compared field by field (TypeExtensions
    /// RetornarPropriedadesVisiveis).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class AtributoPropriedadeVisivel : System.Attribute
    {
    }
}
