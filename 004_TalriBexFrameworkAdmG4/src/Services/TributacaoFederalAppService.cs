/*
 * Reads federal taxations from ITributacaoFederalService and converts them to
 * TributacaoFederalConversao items with TributacaoFederalProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class TributacaoFederalAppService : ITributacaoFederalAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;

        public TributacaoFederalAppService(ITributacaoFederalService tributacaoFederalService)
        {
            _tributacaoFederalService = tributacaoFederalService;
        }

        public async Task<IEnumerable<TributacaoFederalConversao>> ObterListaDeTributacoesFederais()
        {
            // The same service call also feeds TributacaoIpiAppService,
            // TributacaoPisCofinsAppService and the product loader, and each of them projects or
            // indexes the result differently.
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            return TributacaoFederalProjection.ProjectListModelAsConversao(tributacoesFederais);
        }
    }
}
