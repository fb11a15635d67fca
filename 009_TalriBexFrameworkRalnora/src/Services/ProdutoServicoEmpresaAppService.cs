/*
 * Builds product and service lists in the conversion model. The full list loads federal and state
 * taxation, units of measure and groups. It turns three of these into lookups with normalised keys
 * and passes all four to the stock service before projecting. The components list calls no service
 * and returns a container holding an empty sequence.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkRalnora.Projections.ProdutosEServicosEmpresa;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IGrupoService _grupoService;

        public ProdutoServicoEmpresaAppService(IEstoqueService estoqueService,
                                               ITributacaoFederalService tributacaoFederalService,
                                               ITributacaoEstadualService tributacaoEstadualService,
                                               IUnidadeMedidaService unidadeMedidaService,
                                               IGrupoService grupoService)
        {
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _tributacaoEstadualService = tributacaoEstadualService;
            _unidadeMedidaService = unidadeMedidaService;
            _grupoService = grupoService;
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            var produtoServicoEmpresaListaConversao = new ProdutoServicoEmpresaListaConversao();
            // An empty sequence is added, so the result holds no products and no service is
            // queried.
            produtoServicoEmpresaListaConversao.AdicionarProdutosServicosEmpresa(Enumerable.Empty<Framework.Models.Cadastros.ProdutosEServicosEmpresa.ProdutoServicoEmpresaConversao>());

            return await Task.FromResult(produtoServicoEmpresaListaConversao);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            // ToLookup groups rows that share a Codigo under one key instead of throwing on
            // duplicates, as a dictionary would. State taxation stays a plain list.
            var tributacoesFederais = (await _tributacaoFederalService.ObterListaDeTributacoesFederais())
                                      .ToLookup(f => f.Codigo);

            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();

            // Unit keys are upper-cased, so a Sigla of "kg" is stored under "KG". A null Sigla
            // throws while the key is built.
            var unidadesMedidas = (await _unidadeMedidaService.ObterListaDeUnidadesDeMedida()).ToLookup(u => u.Sigla.ToUpper());

            // Group keys have every colon removed and are then upper-cased, so a Descricao of
            // "Bebidas:" becomes "BEBIDAS". A null Descricao throws here.
            var grupos = (await _grupoService.ObterListaDeGrupos()).ToLookup(u => u.Descricao.Replace(":", "").ToUpper());

            var produtosServicos = await _estoqueService.ObterListaDeProdutosServicos(tributacoesFederais, tributacoesEstaduais, unidadesMedidas, grupos);

            return ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(produtosServicos);
        }
    }
}
