/*
 * Contract for asynchronously fetching the list of cost-price calculation indices as
 * IndiceCalculoPrecoDeCusto records.
 */
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IIndiceCalculoPrecoDeCustoService
    {
        Task<IEnumerable<IndiceCalculoPrecoDeCusto>> ObterListaDeIndicesDeCalculoPrecoDeCusto();
    }
}
