/*
 * Retrieves group records through the injected service and returns them as GrupoConversao objects
 * built by the static GrupoProjection, with the awaited service result as the projection's only
 * input.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class GrupoAppService : IGrupoAppService
    {
        private readonly IGrupoService _grupoService;

        public GrupoAppService(IGrupoService grupoService)
        {
            _grupoService = grupoService;
        }

        public async Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos()
        {
            var grupos = await _grupoService.ObterListaDeGrupos();

            // The class holds no state between calls, so repeated calls read from the service
            // again.
            var gruposProjetados = GrupoProjection.ProjectListModelAsConversao(grupos);

            return gruposProjetados;
        }
    }
}
