/*
 * Loads people and products, indexes them, and asks the product-supplier service for the
 * relations, which are then projected to conversion objects. Only people with a CodigoFornecedor
 * above zero are indexed. Products are keyed by CodigoInterno. Both indexes are lookups, so a key
 * shared by several records keeps all of them.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.FrameworkRalnora.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class RelacaoProdutoFornecedorAppService : IRelacaoProdutoFornecedorAppService
    {
        private readonly IRelacaoProdutoFornecedorService _relacaoProdutoFornecedorService;
        private readonly IPessoaService _pessoaService;
        private readonly IEstoqueService _estoqueService;

        public RelacaoProdutoFornecedorAppService(IRelacaoProdutoFornecedorService relacaoProdutoFornecedorService,
                                                  IPessoaService pessoaService,
                                                  IEstoqueService estoqueService)
        {
            _relacaoProdutoFornecedorService = relacaoProdutoFornecedorService;
            _pessoaService = pessoaService;
            _estoqueService = estoqueService;
        }

        /// <summary>
        /// The two loads run one after the other: the product fetch starts only after the people
        /// fetch completes, and both must finish before the relation service is called.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<ItemRelacaoProdutoFornecedorConversao>> ObterListaDeRelacoesProdutoFornecedor()
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var produtosServicos = await _estoqueService.ObterListaDeProdutosServicos();

            // Filtering to CodigoFornecedor > 0 leaves people with zero or negative codes out of
            // the index entirely.
            var relacoes = await _relacaoProdutoFornecedorService.ObterListaRelacoesProdutoFornecedor(pessoas.Where(p => p.CodigoFornecedor > 0).ToLookup(p => p.CodigoFornecedor), 
                                                                                                      produtosServicos.ToLookup(p => p.CodigoInterno));

            // The projection comes from the RelacoesProdutoFornecedor projections namespace, not
            // from the projection classes in this folder.
            return relacoes.ProjectListModelAsConversao();
        }
    }
}
