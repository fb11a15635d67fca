/*
 * Fetches municipal tax records from the injected service and returns them converted by the
 * ProjectListModelAsConversao extension from the Projections namespace.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TributacaoMunicipalAppService : ITributacaoMunicipalAppService
    {
        private readonly ITributacaoMunicipalService _tributacaoMunicipalService;

        public TributacaoMunicipalAppService(ITributacaoMunicipalService tributacaoMunicipalService)
        {
            _tributacaoMunicipalService = tributacaoMunicipalService;
        }

        public async Task<IEnumerable<TributacaoMunicipalConversao>> ObterListaDeTributacoesMunicipais()
        {
            var tributacoesMunicipais = await _tributacaoMunicipalService.ObterListaDeTributacoesMunicipais();

            // Projection runs after the await, in the continuation. Any exception from the service
            // or the projection reaches the caller through the returned task.
            return tributacoesMunicipais.ProjectListModelAsConversao();
        }
    }
}
