/*
 * Returns the fiscal operations produced by a projection that takes no input, wrapped in a
 * completed task, with no service or stored state involved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.FrameworkDfe.Projections.OperacoesFiscais;

namespace TalriBex.FrameworkDfe.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            return await Task.FromResult(OperacaoFiscalProjection.ProjectListModelAsConversao());
        }
    }
}
