/*
 * Exposes the fiscal operation list through the async interface. The projection takes no input and
 * runs synchronously, and Task.FromResult wraps its result in an already completed task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.FrameworkDbf.Projections.OperacoesFiscais;

namespace TalriBex.FrameworkDbf.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            return await Task.FromResult(OperacaoFiscalProjection.ProjectListModelAsConversao());
        }
    }
}
