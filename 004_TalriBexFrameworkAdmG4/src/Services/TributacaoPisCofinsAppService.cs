/*
 * Derives PIS/COFINS taxation items from the federal taxation list, reading
 * ITributacaoFederalService and converting the result with TributacaoPisCofinsProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class TributacaoPisCofinsAppService : ITributacaoPisCofinsAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;

        public TributacaoPisCofinsAppService(ITributacaoFederalService tributacaoFederalService)
        {
            _tributacaoFederalService = tributacaoFederalService;
        }

        public async Task<IEnumerable<TributacaoPisCofinsConversao>> ObterListaDeTributacoesPisCofins()
        {
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            // The whole federal list goes to ProjectListPisCofinsModelAsConversao, so any
            // narrowing to PIS/COFINS data happens inside that projection.
            return TributacaoPisCofinsProjection.ProjectListPisCofinsModelAsConversao(tributacoesFederais);
        }
    }
}
