/*
 * Returns a fiscal-operation list built entirely by OperacaoFiscalProjection, with no injected
 * service.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.FrameworkSmall.Projections.OperacoesFiscais;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;

namespace TalriBex.FrameworkSmall.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            // Task.FromResult gives an already completed task, so this await finishes
            // synchronously.
            return await Task.FromResult(OperacaoFiscalProjection.ProjectListModelAsConversao());
        }
    }
}
