/*
 * Implements ITributacaoEstadualAppService by returning an already-finished task that wraps an
 * empty TributacaoEstadualConversao sequence, so callers iterate nothing and need no null check on
 * the result.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TributacaoEstadualDefaultAppService : ITributacaoEstadualAppService
    {
        public Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            return Task.FromResult(Enumerable.Empty<TributacaoEstadualConversao>());
        }
    }
}
