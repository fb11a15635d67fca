/*
 * Supplies the fiscal-operation list without any injected service, because
 * OperacaoFiscalProjection builds it from no input.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.FrameworkNordetra.Projections.OperacoesFiscais;

namespace TalriBex.FrameworkNordetra.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            // The projection runs synchronously; Task.FromResult only wraps its result in an
            // already-completed task so the method fits the async interface.
            var conversoes = await Task.FromResult(OperacaoFiscalProjection.ProjectListModelAsConversao());

            return conversoes;
        }
    }
}
