/*
 * Contract for asynchronously fetching the list of measurement units as UnidadeMedida records.
 */
using TalriBex.ServiceG5.Objects.UnidadesMedida;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<UnidadeMedida>> ObterListaDeUnidadesDeMedida();
    }
}
