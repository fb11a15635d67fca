/*
 * Declares an asynchronous call returning IndiceCalculoPrecoVendaConversao items, the sale-side
 * counterpart of IIndiceCalculoPrecoDeCustoAppService.
 */
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IIndiceCalculoPrecoDeVendaAppService
    {
        Task<IEnumerable<IndiceCalculoPrecoVendaConversao>> ObterListaDeIndicesCalculoPrecoDeVenda();
    }
}
