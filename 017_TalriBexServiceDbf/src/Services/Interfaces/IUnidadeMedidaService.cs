/*
 * Contract for loading units of measure asynchronously, either with no input or from the same kind
 * of relation collection that the product listing receives.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<UnidadeDeMedida>> ObterListaDeUnidadesDeMedida();

        Task<IEnumerable<UnidadeDeMedida>> ObterListaDeUnidadesDeMedida(IEnumerable<Relacao> relacoes);
    }
}
