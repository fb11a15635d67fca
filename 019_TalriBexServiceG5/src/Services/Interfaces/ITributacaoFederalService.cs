/*
 * Contract for asynchronously fetching the list of federal taxation rules as TributacaoFederal
 * records.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Federais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITributacaoFederalService
    {
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais();
    }
}
