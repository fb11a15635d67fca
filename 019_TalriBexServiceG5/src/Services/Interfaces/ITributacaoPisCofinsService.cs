/*
 * Contract for asynchronously fetching the list of PIS/COFINS taxation rules as
 * TributacaoPisCofins records.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITributacaoPisCofinsService
    {
        Task<IEnumerable<TributacaoPisCofins>> ObterListaDeTributacoesPisCofins();
    }
}
