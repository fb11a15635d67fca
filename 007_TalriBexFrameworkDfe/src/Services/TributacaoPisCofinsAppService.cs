/*
 * Produces PIS/COFINS taxation items by reading the full federal taxation list from
 * ITributacaoFederalService and projecting it with TributacaoPisCofinsProjection. The IPI app
 * service reads from the same source.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkDfe.Projections;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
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
            // The list is awaited first, so the projection only sees a fully loaded result, and
            // each call reloads it.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            return TributacaoPisCofinsProjection.ProjectListPisCofinsModelAsConversao(tributacoesFederais);
        }
    }
}
