/*
 * Derives IPI taxation items from the federal taxation list. No separate IPI source is read;
 * ITributacaoFederalService supplies the data, and TributacaoIpiProjection performs the
 * conversion.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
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
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            // ProjectListIpiModelAsConversao receives the whole federal list. Any selection of IPI
            // data happens inside the projection, not here.
            return TributacaoIpiProjection.ProjectListIpiModelAsConversao(tributacoesFederais);
        }
    }
}
