/*
 * Builds the company's product and service list by loading reference data in sequence, turning
 * most of it into lookups, and handing those lookups to the stock service, whose result is
 * projected into a conversion list. The stock list is loaded first because the state tax list is
 * derived from it, while federal taxes, units and groups are fetched on their own. A second method
 * returns an empty list without touching any service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Exceptions;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkNorronor.Projections;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.FrameworkNorronor.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IGrupoService _grupoService;

        public ProdutoServicoEmpresaAppService(IEstoqueService estoqueService, ITributacaoFederalService tributacaoFederalService, ITributacaoEstadualService tributacaoEstadualService, IUnidadeMedidaService unidadeMedidaService, IGrupoService grupoService)
        {
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _tributacaoEstadualService = tributacaoEstadualService;
            _unidadeMedidaService = unidadeMedidaService;
            _grupoService = grupoService;
        }

        /// <summary>
        /// Returns an empty list without calling any service; Task.FromResult is already complete,
        /// so the await does not yield.
        /// </summary>
        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            ProdutoServicoEmpresaListaConversao activity = new ProdutoServicoEmpresaListaConversao();
            activity.AdicionarProdutosServicosEmpresa(Enumerable.Empty<ProdutoServicoEmpresaConversao>());
            return await Task.FromResult(activity);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            var estoques = await _estoqueService.ObterListaDeEstoques();

            var tributacoesEstaduais = _tributacaoEstadualService.ObterListaDeTributacoesEstaduais(estoques);

            var tributacoesFederaisModel = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            // ToLookup keeps rows with duplicate keys together and yields an empty sequence for a
            // missing key instead of throwing.
            var tributacoesFederais = tributacoesFederaisModel.ToLookup(f => f.Registro);

            var unidadesMedidasModel = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();
            // Keys here and for groups are upper-cased, so a probe must be upper-cased to match; a
            // null Descricao or Grupo throws while the lookup is built.
            var unidadesMedidas = unidadesMedidasModel.ToLookup(u => u.Descricao.ToUpper());

            var gruposModel = await _grupoService.ObterListaDeGrupos();
            var grupos = gruposModel.ToLookup(u => u.Grupo.ToUpper());

            //Produtos e serviço
            var produtoServico = await _estoqueService.ObterListaDeProdutosServicos(tributacoesFederais, tributacoesEstaduais, unidadesMedidas, grupos);
                        
            return ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(produtoServico);
        }
    }
}
