/*
 * Loads the state taxation list from its service and returns it as TributacaoEstadualConversao
 * items. Nothing is held but the injected service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkDfe.Projections;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        private readonly ITributacaoEstadualService _tributacaoEstadualService;

        public TributacaoEstadualAppService(ITributacaoEstadualService tributacaoEstadualService)
        {
            _tributacaoEstadualService = tributacaoEstadualService;
        }

        public async Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();
            // The whole awaited list goes through ProjectModelAsConversao in one call, and that
            // result is returned unchanged.
            return TributacaoEstadualProjection.ProjectModelAsConversao(tributacoesEstaduais);
        }
    }
}
