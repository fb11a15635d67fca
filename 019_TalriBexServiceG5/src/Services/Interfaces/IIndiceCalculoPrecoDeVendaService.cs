/*
 * Contract for asynchronously fetching the list of sale-price calculation indices as
 * IndiceCalculoPrecoDeVenda records.
 */
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IIndiceCalculoPrecoDeVendaService
    {
        Task<IEnumerable<IndiceCalculoPrecoDeVenda>> ObterListaDeIndicesDeCalculoPrecoDeVenda();
    }
}
