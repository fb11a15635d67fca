/*
 * Gathers the lookup data a product load depends on (groups, units of measure, brands and state
 * tax codes), asks the product service for products and services, and projects them into one list
 * container. The lookups are awaited one after another, not in parallel. The other method returns
 * an empty container without calling any service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkDbf.Objects.TribuacaoEstadual;
using TalriBex.FrameworkDbf.Projections.ProdutosEServicosEmpresa;
using TalriBex.ServiceDbf.Services.Interfaces;

namespace TalriBex.FrameworkDbf.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IEnumerable<Relacao> _relacoes;
        private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private readonly IGrupoService _grupoService;
        private readonly IMarcaService _marcaService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IProdutoEServicoService _produtoEServicoService;

        public ProdutoServicoEmpresaAppService(IEnumerable<Relacao> relacoes,
                                               IEnumerable<TributacaoEstadual> tributacoesEstaduais,
                                               IGrupoService grupoService,
                                               IMarcaService marcaService,
                                               IUnidadeMedidaService unidadeMedidaService,
                                               IProdutoEServicoService produtoEServicoService)
        {
            _relacoes = relacoes;
            _tributacoesEstaduais = tributacoesEstaduais;
            _grupoService = grupoService;
            _marcaService = marcaService;
            _unidadeMedidaService = unidadeMedidaService;
            _produtoEServicoService = produtoEServicoService;
        }

        public Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            var produtosServicosEmpresaLista = new ProdutoServicoEmpresaListaConversao();
            // An empty sequence is added so the caller gets an initialized but empty container,
            // and no service is consulted.
            produtosServicosEmpresaLista.AdicionarProdutosServicosEmpresa(Enumerable.Empty<ProdutoServicoEmpresaConversao>());

            return Task.FromResult(produtosServicosEmpresaLista);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            var todosGrupos = await _grupoService.ObterListaDeGrupos();
            // Only subgroups reach the product service, so the subgroups of every group are
            // flattened into one list. A group without subgroups adds nothing.
            var subGrupos = todosGrupos.SelectMany(g => g.SubGrupos).ToList();
            var unidadesDeMedida = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida();
            var marcas = await _marcaService.ObterListaDeMarcas();
            // The pairs go into a list rather than a dictionary, so duplicate codes do not throw
            // here. The Ids read are whatever the injected objects currently hold, and
            // TributacaoEstadualProjection overwrites them with 1-based sequence numbers when it
            // runs on the same instances.
            var tributacoesEstaduaisCodigoId = _tributacoesEstaduais.Select(t => new KeyValuePair<string, int>(t.Codigo, t.Id)).ToList();
            var todosProdutosEServicos = await _produtoEServicoService.ObterListaDeProdutosEServicos(_relacoes, subGrupos, marcas, unidadesDeMedida, tributacoesEstaduaisCodigoId);

            return ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(todosProdutosEServicos);
        }
    }
}
