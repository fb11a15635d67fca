/*
 * Declares an asynchronous call returning IndiceCalculoPrecoCustoConversao items, the cost-side
 * counterpart of IIndiceCalculoPrecoDeVendaAppService.
 */
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IIndiceCalculoPrecoDeCustoAppService
    {
        Task<IEnumerable<IndiceCalculoPrecoCustoConversao>> ObterListaDeIndicesCalculoPrecoDeCusto();
    }
}
