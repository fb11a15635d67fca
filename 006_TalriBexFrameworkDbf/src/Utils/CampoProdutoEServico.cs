/*
 * Splits ProdutoEServico's upper-cased public property names into two lists, general fields and
 * medicine fields, using the IgnoreAttribute and MedicamentoAttribute lookups.
 */
using TalriBex.Framework.Attributes;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Attributes;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkDbf.Utils
{
    public class CampoProdutoEServico
    {
        /// <summary>
        /// Keeps a property only when both attribute lookups are IsNull, so any Medicamento-marked
        /// property is left out here.
        /// </summary>
        public static IEnumerable<string> Campos => typeof(ProdutoEServico).GetProperties()
                                                                           .Where(p => p.GetCustomAttribute<IgnoreAttribute>().IsNull() && p.GetCustomAttribute<MedicamentoAttribute>().IsNull())
                                                                           .Select(p => p.Name.ToUpper()).ToList();

        /// <summary>
        /// This list ignores IgnoreAttribute. A property marked with both Medicamento and Ignore
        /// appears here but never in Campos.
        /// </summary>
        public static IEnumerable<string> CamposMedicamento => typeof(ProdutoEServico).GetProperties()
                                                                                      .Where(p => p.GetCustomAttribute<MedicamentoAttribute>().IsNotNull())
                                                                                      .Select(p => p.Name.ToUpper()).ToList();
    }
}
