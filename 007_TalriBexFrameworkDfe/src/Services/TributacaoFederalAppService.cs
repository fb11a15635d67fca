/*
 * Loads the federal taxation list from its service and converts it with
 * TributacaoFederalProjection into TributacaoFederalConversao items. Only the injected service is
 * kept.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkDfe.Projections;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class TributacaoFederalAppService : ITributacaoFederalAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;

        public TributacaoFederalAppService(ITributacaoFederalService tributacaoFederalService)
        {
            _tributacaoFederalService = tributacaoFederalService;
        }

        /// <summary>
        /// The IPI and PIS/COFINS app services read this same federal list and project it into
        /// narrower types, while this one returns the general conversion.
        /// </summary>
        public async Task<IEnumerable<TributacaoFederalConversao>> ObterListaDeTributacoesFederais()
        {
            var tributacoesFederais =  await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            return TributacaoFederalProjection.ProjectListModelAsConversao(tributacoesFederais);
        }
    }
}
