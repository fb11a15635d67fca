/*
 * Loads product–supplier relations from the service layer and converts them into item conversions
 * through RelacaoProdutoFornecedorProjection. The class keeps only the injected service, so
 * results are not cached.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.FrameworkG5.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class RelacaoProdutoFornecedorAppService : IRelacaoProdutoFornecedorAppService
    {
        private readonly IRelacaoProdutoFornecedorService _relacaoProdutoFornecedorService;

        public RelacaoProdutoFornecedorAppService(IRelacaoProdutoFornecedorService relacaoProdutoFornecedorService)
        {
            _relacaoProdutoFornecedorService = relacaoProdutoFornecedorService;
        }

        public async Task<IEnumerable<ItemRelacaoProdutoFornecedorConversao>> ObterListaDeRelacoesProdutoFornecedor()
        {
            var rpFornecedores = await _relacaoProdutoFornecedorService.ObterListaRelacoesProdutoFornecedor();

            // The projection output is an enumerable of ItemRelacaoProdutoFornecedorConversao, one
            // conversion type per relation item, as declared by the method's return type.
            return RelacaoProdutoFornecedorProjection.ProjectListModelAsConversao(rpFornecedores);
        }
    }
}
