/*
 * Asynchronous contract that loads the full list of federal taxation records.
 */
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface ITributacaoFederalService
    {
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais();
    }
}
