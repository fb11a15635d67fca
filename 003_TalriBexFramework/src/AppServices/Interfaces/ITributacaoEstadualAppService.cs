/*
 * Declares an asynchronous call returning a TributacaoEstadualConversao sequence; the default here
 * returns an empty one.
 */
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITributacaoEstadualAppService
    {
        Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais();
    }
}
