/*
 * Produces the company's product and service list in conversion form. Federal taxes, state taxes
 * and units of measure are loaded from their services. The product–service and product–supplier
 * relations injected at construction are projected to models, and all five inputs go to the
 * product service. The returned models are then projected back. A second method returns a list
 * object holding no products and calls no service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.FrameworkDfe.Projections.ProdutosEServicosEmpresa;
using TalriBex.FrameworkDfe.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.UnidadesMedidas;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IProdutoServicoService _produtoServicoService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        /// <summary>
        /// Injected in conversion form and projected to models on every call to
        /// ObterListaProdutosServicosEmpresa.
        /// </summary>
        private readonly IEnumerable<RelacaoProdutoServicoConversao> _relacoesProdutoServico;
        private readonly IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> _relacoesProdutosFornecedor;

        public ProdutoServicoEmpresaAppService(IProdutoServicoService produtoServicoService
            , ITributacaoFederalService tributacaoFederalService
            , ITributacaoEstadualService tributacaoEstadualService
            , IUnidadeMedidaService unidadeMedidaService
            , IEnumerable<RelacaoProdutoServicoConversao> relacoesProdutoServico
            , IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> relacoesProdutosFornecedor)
        {
            _produtoServicoService = produtoServicoService;
            _tributacaoFederalService = tributacaoFederalService;
            _tributacaoEstadualService = tributacaoEstadualService;
            _unidadeMedidaService = unidadeMedidaService;
            _relacoesProdutoServico = relacoesProdutoServico;
            _relacoesProdutosFornecedor = relacoesProdutosFornecedor;
        }

        /// <summary>
        /// Not async: the list object is built synchronously and wrapped in an already completed
        /// task.
        /// </summary>
        public Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            var retorno = new ProdutoServicoEmpresaListaConversao();
            // The list is filled with an empty sequence, so callers receive a non-null container
            // holding zero items.
            retorno.AdicionarProdutosServicosEmpresa(Enumerable.Empty<ProdutoServicoEmpresaConversao>());

            return Task.FromResult(retorno);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            // The three lookups are awaited in sequence, each finishing before the next starts.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();
            var unidadesDeMedida = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida();
            // ToLookup groups units by Sigla without failing on repeats. For example, units with
            // siglas KG, KG and UN give key KG with two units and key UN with one. Querying a
            // sigla that is absent returns an empty group rather than throwing.
            var produtosServicos = await _produtoServicoService.ObterListaDeProdutosEServicos(tributacoesFederais, tributacoesEstaduais, unidadesDeMedida.ToLookup(u => u.Sigla)
                , ProdutoEServicoEmpresaProjection.ProjectRelacaoProdutoServicoListConversaoAsModel(_relacoesProdutoServico)
                , RelacaoProdutoFornecedorProjection.ProjectRelacaoProdutoFornecedorListConversaoAsModel(_relacoesProdutosFornecedor)
            );

            // The result is projected as a whole into a ProdutoServicoEmpresaListaConversao, the
            // same type the components method returns.
            return ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(produtosServicos);
        }
    }
}
