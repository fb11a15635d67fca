/*
 * Declares one parameterless asynchronous contract whose task result is a sequence of
 * TributacaoFederal objects.
 */
namespace TalriBex.ServiceDfe.Services.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;

    public interface ITributacaoFederalService
    {
        Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais();
    }
}
