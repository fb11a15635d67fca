/*
 * Returns the fiscal operations built by the projection alone, which takes no input and uses no
 * injected service.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.FrameworkRalnora.Projections.OperacoesFiscais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            // Task.FromResult wraps the value in an already completed task, so the await returns
            // at once.
            return await Task.FromResult(OperacaoFiscalProjection.ProjectListModelAsConversao());
        }
    }
}
