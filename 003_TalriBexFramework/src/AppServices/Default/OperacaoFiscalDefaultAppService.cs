/*
 * Implements IOperacaoFiscalAppService by returning an empty OperacaoFiscalConversao sequence in
 * an already-completed task, the same result on every call and available without any waiting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;

namespace TalriBex.Framework.AppServices.Default
{
    public class OperacaoFiscalDefaultAppService : IOperacaoFiscalAppService
    {
        public Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            return Task.FromResult(Enumerable.Empty<OperacaoFiscalConversao>());
        }
    }
}
