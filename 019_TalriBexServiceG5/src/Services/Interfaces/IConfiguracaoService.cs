/*
 * Contract for asynchronously retrieving the list of Configuracoes records as a sequence.
 */
namespace TalriBex.ServiceG5.Services.Interfaces
{
    using TalriBex.ServiceG5.Objects.ConfiguracoesG5;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IConfiguracaoService
    {
        Task<IEnumerable<Configuracoes>> ObterListaDeConfiguracoes();
    }
}
