/*
 * Gives Grupo's field names as its public property names in upper case, keeping only properties
 * whose IgnoreAttribute lookup IsNull. For example, a property Descricao yields DESCRICAO.
 */
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkDbf.Utils
{
    public class CampoGrupo
    {
        /// <summary>
        /// Reflection and a new list run on every read of this property.
        /// </summary>
        public static IEnumerable<string> Campos => typeof(Grupo).GetProperties()
                                                                 .Where(p => p.GetCustomAttribute<IgnoreAttribute>().IsNull())
                                                                 .Select(p => p.Name.ToUpper())
                                                                 .ToList();

    }
}
