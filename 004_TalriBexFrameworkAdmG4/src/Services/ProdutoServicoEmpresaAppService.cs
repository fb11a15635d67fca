/*
 * Loads products and services together with their federal taxations, units of measure and custom
 * fields, then splits them by classification into two converted lists.
 * CarregarProdutosServicosEmpresa fills the _produtosServicos field, and both public methods read
 * that field. Only ObterListaComponentesProdutosServicosEmpresa calls the loader, so
 * ObterListaProdutosServicosEmpresa works on whatever an earlier call stored on the same instance.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Linq;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.FrameworkAdmG4.Projections.ProdutosEServicosEmpresa;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IConfiguracaoService _configuracaoService;
        /// <summary>
        /// This field is the state shared by the two public methods. It stays null until
        /// CarregarProdutosServicosEmpresa runs, and each later load replaces it.
        /// </summary>
        private IEnumerable<ProdutoEServico> _produtosServicos;

        public ProdutoServicoEmpresaAppService(IEstoqueService estoqueService,
                                               ITributacaoFederalService tributacaoFederalService,
                                               IUnidadeMedidaService unidadeMedidaService,
                                               IConfiguracaoService configuracaoService)
        {
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _unidadeMedidaService = unidadeMedidaService;
            _configuracaoService = configuracaoService;
        }


        private async Task CarregarProdutosServicosEmpresa()
        {
            // The three lookup sources are awaited one at a time, and all three must finish before
            // the stock service is called.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var unidadesMedidas = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();
            var camposPersonalizados = await _configuracaoService.ObterListaCamposPersonalizados();
            // ToLookup groups the taxations by CodigoProdutoServico and the units by Und. Several
            // entries can share a key, and looking up a missing key returns an empty group rather
            // than throwing.
            _produtosServicos = await _estoqueService.ObterListaProdutosServicos(
                                        tributacoesFederais.ToLookup(t => t.CodigoProdutoServico),
                                        unidadesMedidas.ToLookup(u => u.Und),
                                        camposPersonalizados);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            await CarregarProdutosServicosEmpresa();
            // Reloads everything, then keeps only the items classified as Produto_Servico.
            // Task.FromResult just wraps the synchronous projection result.
            return await Task.FromResult(ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(_produtosServicos.Where(p => p.Classificacao == ClassificacaoProdutoServico.Produto_Servico)));
        }
        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            // Takes every item whose classification is not Produto_Servico, which is the
            // complement of the other method's filter. It loads nothing itself, so it needs a
            // prior load on this instance.
            return await Task.FromResult(ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(_produtosServicos.Where(p => p.Classificacao != ClassificacaoProdutoServico.Produto_Servico)));
        }
    }
}
