/*
 * Fetches IPI tax records from the injected service and returns them projected to
 * TributacaoIpiConversao through the extension in the Projections namespace.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TributacaoIpiAppService : ITributacaoIpiAppService
    {
        private readonly ITributacaoIpiService _tributacaoIpiService;

        public TributacaoIpiAppService(ITributacaoIpiService tributacaoIpiService)
        {
            _tributacaoIpiService = tributacaoIpiService;
        }

        public async Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi()
        {
            // The service call is awaited first, so the projection runs only on the completed
            // result. Any service exception propagates unchanged.
            var tributacoesIpi = await _tributacaoIpiService.ObterListaDeTributacoesIpi();

            return tributacoesIpi.ProjectListModelAsConversao();
        }
    }
}
