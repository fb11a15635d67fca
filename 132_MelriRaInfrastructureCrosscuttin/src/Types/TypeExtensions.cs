/*
 * Returns a type's public properties that carry AtributoPropriedadeVisivel, as an array;
 * properties without the attribute are dropped.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using System.Linq;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    public static class TypeExtensions
    {
        public static PropertyInfo[] RetornarPropriedadesVisiveis(this Type type)
        {
            return type.GetProperties().Where(propriedade => propriedade.GetCustomAttributes(typeof(AtributoPropriedadeVisivel), true).Length > 0).ToArray();
        }
    }
}
