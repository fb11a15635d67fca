/*
 * Produces the IPI taxation view from the federal taxation service. There is no separate IPI
 * service, so the full federal list is read and TributacaoIpiProjection turns it into
 * TributacaoIpiConversao items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkDfe.Projections;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class TributacaoIpiAppService : ITributacaoIpiAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;

        public TributacaoIpiAppService(ITributacaoFederalService tributacaoFederalService)
        {
            _tributacaoFederalService = tributacaoFederalService;
        }

        public async Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi()
        {
            // Every call reloads the whole federal list, and nothing is cached between calls.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            return TributacaoIpiProjection.ProjectListIpiModelAsConversao(tributacoesFederais);
        }
    }
}
