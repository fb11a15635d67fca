/*
 * Builds the company's product and service list. It loads federal and state taxation, units of
 * measure and groups, indexes all but the state taxation, and passes them to IEstoqueService. The
 * stock service's result is then projected into a ProdutoServicoEmpresaListaConversao. All five
 * injected services are container singletons under the system registrations. The other method
 * returns a list with no items and calls none of the services.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Services.Interfaces;
using TalriBex.FrameworkSmall.Projections.ProdutosEServicosEmpresa;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IGrupoService _grupoService;

        public ProdutoServicoEmpresaAppService(IEstoqueService estoqueService, ITributacaoFederalService tributacaoFederalService,
            ITributacaoEstadualService tributacaoEstadualService, IUnidadeMedidaService unidadeMedidaService, IGrupoService grupoService)
        {
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _tributacaoEstadualService = tributacaoEstadualService;
            _unidadeMedidaService = unidadeMedidaService;
            _grupoService = grupoService;
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            var listaConversao = new ProdutoServicoEmpresaListaConversao();

            // Adding an empty sequence initializes the list without any products; none of the
            // injected services is called here.
            listaConversao.AdicionarProdutosServicosEmpresa(System.Linq.Enumerable.Empty<ProdutoServicoEmpresaConversao>());

            return await Task.FromResult(listaConversao);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            // The four loads are awaited one after another, not in parallel, and all of them
            // finish before the stock service is called.
            var listaTributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            // ToLookup keeps duplicate keys together under one key, and a lookup of a missing key
            // returns an empty sequence instead of throwing.
            var tributacoesFederais = listaTributacoesFederais.ToLookup(f => f.Registro);

            var listaTributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();
            var tributacoesEstaduais = listaTributacoesEstaduais;

            var listaUnidadesMedidas = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();
            // Keys are upper-cased with the current culture, so units with siglas "un" and "UN"
            // both land under "UN". A null Sigla, like a null group Nome below, throws at ToUpper.
            var unidadesMedidas = listaUnidadesMedidas.ToLookup(u => u.Sigla.ToUpper());

            var listaGrupos = await _grupoService.ObterListaDeGrupos();
            var grupos = listaGrupos.ToLookup(u => u.Nome.ToUpper());

            // The lookups and the raw state-taxation list are handed over together, so the stock
            // service receives every collection in one call.
            var produtosServicos = await _estoqueService.ObterListaDeProdutosServicos(tributacoesFederais, tributacoesEstaduais, unidadesMedidas, grupos);

            return ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(produtosServicos);
        }
    }
}
