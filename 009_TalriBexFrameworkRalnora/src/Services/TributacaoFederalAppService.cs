/*
 * Builds the federal-tax list by loading stock items and passing them to the federal-tax service.
 * TributacaoFederalProjection then merges entries with equal IPI and PIS/COFINS ids and numbers
 * the results from 1.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class TributacaoFederalAppService : ITributacaoFederalAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoFederalAppService(ITributacaoFederalService tributacaoFederalService,
                                           IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoFederalConversao>> ObterListaDeTributacoesFederais()
        {
            var estoques = await _estoqueService.ObterListaDeEstoques();

            // The projection writes its numbering back into these models' Ids, so the returned
            // objects' Ids are changed.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoques);

            // Duplicate pairs collapse into one result, so the output can be shorter than the
            // input.
            return tributacoesFederais.ProjectListModelAsConversao();
        }
    }
}
