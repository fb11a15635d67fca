/*
 * Builds the product-group list from the products themselves. It loads every product through
 * IProdutoService, lets IGrupoService derive the groups from that list, then converts them with
 * GrupoProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class GrupoAppService : IGrupoAppService
    {
        private readonly IProdutoService _produtoService;
        private readonly IGrupoService _grupoService;
        public GrupoAppService(IProdutoService produtoService, IGrupoService grupoService)
        {
            _produtoService = produtoService;
            _grupoService = grupoService;
        }

        public async Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos()
        {
            var produtos = await _produtoService.ObterProdutos();

            // ObterListaGrupos is called synchronously on the already-loaded products, so the
            // product fetch has to complete first.
            return GrupoProjection.ProjectListModelAsGrupoConversao(_grupoService.ObterListaGrupos(produtos));
        }
    }
}
