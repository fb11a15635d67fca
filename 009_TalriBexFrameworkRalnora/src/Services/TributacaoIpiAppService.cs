/*
 * Produces the IPI taxation list from the same stock-item load and federal-tax service call used
 * for the federal and PIS/COFINS lists. Only the final projection differs.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class TributacaoIpiAppService : ITributacaoIpiAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoIpiAppService(ITributacaoFederalService tributacaoFederalService,
                                       IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi()
        {
            var estoques = await _estoqueService.ObterListaDeEstoques();

            // The full federal taxations are fetched here; narrowing them to IPI data is left to
            // the projection.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoques);

            // Uses ProjectListIpiModelAsConversao, not the federal list projection, so no merging
            // by IPI and PIS/COFINS pair happens on this path.
            return tributacoesFederais.ProjectListIpiModelAsConversao();
        }
    }
}
