/*
 * Serves the PIS/COFINS tax list by loading stock records, fetching federal tax data for them, and
 * projecting the PIS/COFINS view of that data into conversion objects.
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
    public class TributacaoPisCofinsAppService : ITributacaoPisCofinsAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoPisCofinsAppService(ITributacaoFederalService tributacaoFederalService, IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoPisCofinsConversao>> ObterListaDeTributacoesPisCofins()
        {
            // Awaited before the federal call because that call takes the stock list as its
            // argument; the two requests run one after the other, not concurrently.
            var estoques = await _estoqueService.ObterListaDeEstoques();
            var tributacaoFederal = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoques);
            // The projection chooses which fields appear; the fetched data is shared with the IPI
            // list.
            return TributacaoPisCofinsProjection.ProjectListPisCofinsModelAsConversao(tributacaoFederal);
        }
    }
}
