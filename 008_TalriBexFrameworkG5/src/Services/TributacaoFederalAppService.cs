/*
 * Loads federal tax settings from the service layer and converts them through
 * TributacaoFederalProjection. The class keeps only the injected service, so each call reads fresh
 * data.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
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
            // The local variable's name says estaduais, but it holds the result of the federal tax
            // service call and is passed unchanged to the federal projection.
            var templateTributariosEstaduais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();

            return TributacaoFederalProjection.ProjectListModelAsConversao(templateTributariosEstaduais);
        }
    }
}
