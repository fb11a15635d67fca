/*
 * Contract for asynchronously loading a sequence of UnidadeDeMedida records, with no parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<UnidadeDeMedida>> ObterListaDeUnidadesDeMedida();
    }
}
