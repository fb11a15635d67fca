/*
 * Fetches the group models from the group service and hands them to GrupoProjection, which turns
 * them into GrupoConversao objects; nothing is filtered or cached here.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using Framework.AppServices.Interfaces;
    using Framework.Models.Cadastros.Grupos;
    using Projections;
    using ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class GrupoAppService : IGrupoAppService
    {
        private readonly IGrupoService _grupoService;

        public GrupoAppService(IGrupoService grupoService)
        {
            _grupoService = grupoService;
        }

        /// <summary>
        /// There is no try/catch, so a failure in the service call reaches the caller as it is.
        /// </summary>
        public async Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos()
        {
            var modelAdmGrupo = await _grupoService.ObterListaDeGrupos();

            return GrupoProjection.ProjectListModelAsConversao(modelAdmGrupo);
        }
    }
}
