/*
 * Asynchronous contract that loads the list of measurement units.
 */
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IUnidadeMedidaService
    {
        Task<IEnumerable<Unidades>> ObterListaDeUnidadesMedidas();
    }
}
