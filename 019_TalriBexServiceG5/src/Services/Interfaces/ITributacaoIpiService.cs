/*
 * Contract for asynchronously fetching the list of IPI taxation rules as TributacaoIpi records.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITributacaoIpiService
    {
        Task<IEnumerable<TributacaoIpi>> ObterListaDeTributacoesIpi();
    }
}
