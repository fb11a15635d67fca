/*
 * Implements ITributacaoIpiAppService by returning a completed task with an empty
 * TributacaoIpiConversao sequence. Its model type comes from the same TributacoesFederais
 * namespace as the federal one.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TributacaoIpiDefaultAppService : ITributacaoIpiAppService
    {
        public Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi()
        {
            return Task.FromResult(Enumerable.Empty<TributacaoIpiConversao>());
        }
    }
}
