/*
 * Loads products, derives the state tax list from them, and returns that list projected into
 * TributacaoEstadualConversao models.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Services.Interfaces;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSic.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        private readonly IProdutoService _produtoService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;

        public TributacaoEstadualAppService(IProdutoService produtoService, ITributacaoEstadualService tributacaoEstadualService)
        {
            _produtoService = produtoService;
            _tributacaoEstadualService = tributacaoEstadualService;
        }

        /// <summary>
        /// Get List from Tributacoes Estaduais
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            // The tax records are derived from the product list, so the products must be awaited
            // first.
            var produtos = await _produtoService.ObterProdutos();
            // This call is synchronous.
            var tributacoesEstaduais = _tributacaoEstadualService.ObterListaDeTributacoesEstaduais(produtos);

            // The projected list keeps a null for each record whose conversion failed, since no
            // null filter is applied there.
            return tributacoesEstaduais.ProjectListModelAsConversao();
        }
    }
}
