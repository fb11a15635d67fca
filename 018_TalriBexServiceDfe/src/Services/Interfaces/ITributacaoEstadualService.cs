/*
 * Declares one asynchronous contract that yields a sequence of TributacaoEstadual objects, with no
 * parameters or filtering.
 */
namespace TalriBex.ServiceDfe.Services.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;

    public interface ITributacaoEstadualService
    {
        Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais();
    }
}
