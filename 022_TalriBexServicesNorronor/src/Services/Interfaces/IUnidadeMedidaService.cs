/*
 * Declares one asynchronous call that returns a sequence of TUnidadeMedida records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;

namespace TalriBex.ServicesNorronor.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<TUnidadeMedida>> ObterListaDeUnidadesMedidas();
    }
}
