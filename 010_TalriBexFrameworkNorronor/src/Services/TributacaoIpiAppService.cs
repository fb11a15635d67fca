/*
 * Serves the IPI tax list by loading stock records, fetching the federal tax data for them, and
 * projecting only the IPI view of that data into conversion objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Exceptions;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkNorronor.Projections;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.FrameworkNorronor.Services
{
    public class TributacaoIpiAppService : ITributacaoIpiAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoIpiAppService(ITributacaoFederalService tributacaoFederalService, IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi()
        {
            var estoques = await _estoqueService.ObterListaDeEstoques();
            // The same federal fetch feeds the PIS/COFINS list; only the projection below differs,
            // so a change to the federal service affects both lists.
            var tributacaoFederal = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoques);
            return TributacaoIpiProjection.ProjectListIpiModelAsConversao(tributacaoFederal);
        }
    }
}
