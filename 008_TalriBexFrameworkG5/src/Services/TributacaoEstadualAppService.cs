/*
 * Loads state tax settings from the service layer and converts them with
 * TributacaoEstadualProjection. Nothing is cached, so each call fetches again from the service.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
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
            var tributacoes = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();

            // ProjectModelAsConversao is applied to the whole fetched list, and its result is
            // returned as the enumerable of conversions.
            return TributacaoEstadualProjection.ProjectModelAsConversao(tributacoes);
        }
    }
}
