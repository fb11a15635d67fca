/*
 * Declares an asynchronous call returning TributacaoIpiConversao items, whose model lives in the
 * TributacoesFederais namespace.
 */
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITributacaoIpiAppService
    {
        Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi();
    }
}
