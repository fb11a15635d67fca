/*
 * Contract for loading federal tax records asynchronously, either with no input or for a supplied
 * sequence of Estoque items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface ITributacaoFederalService
    {
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais();

        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais(IEnumerable<Estoque> estoques);
    }
}
