/*
 * Fetches PIS/COFINS tax records from the injected service and returns them as
 * TributacaoPisCofinsConversao objects through the Projections extension.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TributacaoPisCofinsAppService : ITributacaoPisCofinsAppService
    {
        private readonly ITributacaoPisCofinsService _tributacaoPisCofinsService;

        public TributacaoPisCofinsAppService(ITributacaoPisCofinsService tributacaoPisCofinsService)
        {
            _tributacaoPisCofinsService = tributacaoPisCofinsService;
        }

        public async Task<IEnumerable<TributacaoPisCofinsConversao>> ObterListaDeTributacoesPisCofins()
        {
            // Nothing is cached: each call asks the service again and projects the fresh result.
            var tributacoesPisCofins = await _tributacaoPisCofinsService.ObterListaDeTributacoesPisCofins();

            // Exceptions from the service or the projection pass straight through, since this
            // method has no catch.
            return tributacoesPisCofins.ProjectListModelAsConversao();
        }
    }
}
