/*
 * Reads state taxations from ITributacaoEstadualService and converts them to
 * TributacaoEstadualConversao items with TributacaoEstadualProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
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
            // A single awaited call with no arguments, so every state taxation the service returns
            // is projected. Nothing is filtered or cached on this instance.
            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();
            return TributacaoEstadualProjection.ProjectListModelAsConversao(tributacoesEstaduais);
        }
    }
}
