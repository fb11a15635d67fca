/*
 * Fetches the grupos from the injected IGrupoService and projects them into GrupoConversao objects
 * for the application layer, with no further processing in between.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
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

            // The projection receives the service result unchanged, so ordering and contents come
            // from the service.
            return GrupoProjection.ProjectListModelAsConversao(grupos);
        }
    }
}
