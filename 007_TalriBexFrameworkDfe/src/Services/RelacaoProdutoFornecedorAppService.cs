/*
 * Builds the product-supplier relation list from three sources: the people list, the product and
 * service list, and a relation sequence supplied at construction. People are indexed by CNPJ and
 * products by internal code. Both indexes go, together with the projected relation models, to the
 * relation service, and its result is projected back to conversion items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.FrameworkDfe.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;

namespace TalriBex.FrameworkDfe.Services
{
    public class RelacaoProdutoFornecedorAppService : IRelacaoProdutoFornecedorAppService
    {
        private readonly IPessoaService _pessoaService;
        private readonly IProdutoServicoService _produtoServicoService;
        private readonly IRelacaoProdutoFornecedorService _relacaoProdutoFornecedorService;
        /// <summary>
        /// This sequence is injected once and kept for the object's lifetime. It is converted to
        /// models again on every call rather than cached.
        /// </summary>
        private readonly IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> _relacoesProdutoFornecedor;

        public RelacaoProdutoFornecedorAppService(IPessoaService pessoaService,
            IProdutoServicoService produtoServicoService, IRelacaoProdutoFornecedorService relacaoProdutoFornecedorService,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> relacoesProdutoFornecedor)
        {
            _pessoaService = pessoaService;
            _produtoServicoService = produtoServicoService;
            _relacaoProdutoFornecedorService = relacaoProdutoFornecedorService;
            _relacoesProdutoFornecedor = relacoesProdutoFornecedor;
        }

        public async Task<IEnumerable<ItemRelacaoProdutoFornecedorConversao>> ObterListaDeRelacoesProdutoFornecedor()
        {
            var listaDePessoas = await _pessoaService.ObterListaDePessoas();
            // People whose Cnpj is null or empty are dropped, so they can never match by CNPJ.
            // ToLookup keeps duplicates, so two people sharing one CNPJ become two entries under
            // one key. Looking up a CNPJ that has no person gives an empty sequence, not an error.
            var pessoas = listaDePessoas.Where(x => x.Cnpj.IsNotNullOrEmpty())
                .ToLookup(x => x.Cnpj);
            var listaDeProdutos = await _produtoServicoService.ObterListaDeProdutosEServicos();
            // Products are grouped by CodigoInterno in the same way but with no filtering, so
            // repeated codes share one key.
            var produtosEServicos = listaDeProdutos.ToLookup(x => x.CodigoInterno);
            var relacoesProdutoFornecedor =
                await _relacaoProdutoFornecedorService.ObterListaRelacoesProdutoFornecedor(pessoas, produtosEServicos,
                    RelacaoProdutoFornecedorProjection.ProjectRelacaoProdutoFornecedorListConversaoAsModel(
                        _relacoesProdutoFornecedor));
            return RelacaoProdutoFornecedorProjection.ProjectListModelAsConversao(relacoesProdutoFornecedor);
        }
    }
}
