/*
 * Contract for loading state tax records asynchronously, either with no input or for a supplied
 * sequence of Estoque items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface ITributacaoEstadualService
    {
        Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais();

        Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais(IEnumerable<Estoque> estoques);
    }
}
