/*
 * Builds the product and service lists. Products are loaded once, the tax, unit, group and brand
 * lookups are derived from them, and the enriched list is projected into separate product and
 * service lists.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Services.Interfaces;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSic.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IProdutoService _produtoService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IGrupoService _grupoService;
        private readonly IMarcaService _marcaService;

        public ProdutoServicoEmpresaAppService(IProdutoService produtoService, ITributacaoEstadualService tributacaoEstadualService, IUnidadeMedidaService unidadeMedidaService, IGrupoService grupoService, IMarcaService marcaService)
        {
            _produtoService = produtoService;
            _tributacaoEstadualService = tributacaoEstadualService;
            _unidadeMedidaService = unidadeMedidaService;
            _grupoService = grupoService;
            _marcaService = marcaService;
        }

        /// <summary>
        /// Get List from Componentes Produtos e Servicos
        /// </summary>
        /// <returns></returns>
        public Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            // Returns a completed task holding a new, empty container. Nothing is loaded.
            return Task.FromResult(new ProdutoServicoEmpresaListaConversao());
        }

        /// <summary>
        /// Get List from Produtos e Servicos
        /// </summary>
        /// <returns></returns>
        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            // This single product load feeds all four lookups, so they are all built from the same
            // snapshot.
            var produtos = await _produtoService.ObterProdutos();

            // These four calls are synchronous and run in sequence, each one receiving the same
            // product list.
            var tributacoesEstoduais = _tributacaoEstadualService.ObterListaDeTributacoesEstaduais(produtos);
            var unidadesMedida = _unidadeMedidaService.ObterListaUnidadeMedida(produtos);
            var grupos = _grupoService.ObterListaGrupos(produtos);
            var marcas = _marcaService.ObterListaMarcas(produtos);

            // The lookups are built first because this call takes them as inputs.
            var produtosServicos = await _produtoService.ObterListaProdutosServicos(tributacoesEstoduais, unidadesMedida, grupos, marcas);

            // Products and services are split here by type code; the filters are in the
            // projection.
            return produtosServicos.ProjectListModelAsConversao();
        }
    }
}
