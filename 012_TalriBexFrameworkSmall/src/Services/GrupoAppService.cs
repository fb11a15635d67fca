/*
 * Fetches the group list from IGrupoService and hands it to GrupoProjection, returning the
 * projected GrupoConversao items.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.FrameworkSmall.Projections;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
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
            // The group service is a container singleton, so every GrupoAppService instance reads
            // through the same service object.
            var grupos = await _grupoService.ObterListaDeGrupos();
            return GrupoProjection.ProjectListModelAsConversao(grupos);
        }
    }
}
