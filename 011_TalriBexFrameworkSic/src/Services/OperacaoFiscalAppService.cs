/*
 * Builds the fiscal-operation list directly from product data. It loads all products through
 * IProdutoService and lets OperacaoFiscalProjection extract the operations, with no separate
 * service for fiscal operations.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        private readonly IProdutoService _produtoService;

        public OperacaoFiscalAppService(IProdutoService produtoService)
        {
            _produtoService = produtoService;
        }

        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            var listaProdutos = await _produtoService.ObterProdutos();
            
            // The whole product list is passed to the projection, so each call reloads all
            // products.
            return OperacaoFiscalProjection.ProjectListModelAsConversao(listaProdutos);
        }
    }
}
