/*
 * Loads products and services and splits them by classification into two converted lists: product
 * components, and everything else. Only the component method fetches; it stores the result in a
 * field. The other list method reuses whatever that field last received, so the component call
 * must run first on the same instance.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkG5.Projections.ProdutosEServicosEmpresa;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class ProdutoEServicoAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IProdutoEServicoService _produtoEServicoService;
        /// <summary>
        /// Filled by CarregarProdutosServicosEmpresa and shared by both list methods. It is null
        /// until the component list has been requested once.
        /// </summary>
        private IEnumerable<ProdutoEServico> _produtosServicos;

        public ProdutoEServicoAppService(IProdutoEServicoService produtoEServicoService)
        {
            _produtoEServicoService = produtoEServicoService;
        }

        private async Task CarregarProdutosServicosEmpresa()
        {
            _produtosServicos = await _produtoEServicoService.ObterListaDeProdutosEServicos();
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            await CarregarProdutosServicosEmpresa();

            // The null-conditional makes entries without a Produto compare as null, so those
            // entries are excluded from the component list.
            return await Task.FromResult(
                ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(_produtosServicos
                    .Where(p => p.Produto?.Classificacao == ServiceG5.Types.ClassificacaoDosProdutos.ComponenteDeProduto)));
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            // This filter is the exact complement of the component filter. It keeps entries with
            // no Produto or with any other classification, so each loaded item lands in exactly
            // one of the two lists.
            return await Task.FromResult(
                ProdutoEServicoEmpresaProjection.ProjectListModelAsConversao(_produtosServicos
                    .Where(p => p.Produto == null || p.Produto.Classificacao != ServiceG5.Types.ClassificacaoDosProdutos.ComponenteDeProduto)));
        }
    }
}
