/*
 * Returns every public property name of UnidadeDeMedida in upper case, with no attribute filter,
 * and rebuilds the list on each read.
 */
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkDbf.Utils
{
    public class CampoUnidadeDeMedida
    {
        public static IEnumerable<string> Campos => typeof(UnidadeDeMedida).GetProperties().Select(p => p.Name.ToUpper()).ToList();
    }
}
