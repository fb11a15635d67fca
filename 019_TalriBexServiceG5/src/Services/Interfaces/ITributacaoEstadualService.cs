/*
 * Contract for asynchronously fetching the list of state taxation rules as TributacaoEstadual
 * records.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITributacaoEstadualService
    {
        Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais();
    }
}
