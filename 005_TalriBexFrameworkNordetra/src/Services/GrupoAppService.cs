/*
 * Fetches the group list from IGrupoService and turns it into GrupoConversao objects through
 * GrupoProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.FrameworkNordetra.Projections;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
{
    public class GrupoAppService : IGrupoAppService
    {
        private readonly IGrupoService _grupoService;

        public GrupoAppService(IGrupoService grupoService)
        {
            _grupoService = grupoService;
        }

        /// <summary>
        /// Awaits the full list before projecting it, and returns the projection's output as is,
        /// without further filtering or ordering.
        /// </summary>
        public async Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos()
        {
            var grupos = await _grupoService.ObterListaDeGrupos();

            return GrupoProjection.ProjectListModelAsConversao(grupos);
        }
    }
}
