/*
 * Lists product groups by asking GrupoService for the group records under the injected Relacao
 * collection, then projecting them into GrupoConversao models through GrupoProjection.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.FrameworkDbf.Projections;
using TalriBex.ServiceDbf.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkDbf.Services
{
    public class GrupoAppService : IGrupoAppService
    {
        private readonly IEnumerable<Relacao> _relacoes;
        private readonly GrupoService _grupoService;
        public GrupoAppService(IEnumerable<Relacao> relacoes, GrupoService grupoService)
        {
            _relacoes = relacoes;
            _grupoService = grupoService;
        }

        public async Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos()
        {
            // The same Relacao collection captured at construction is passed on every call. The
            // projection runs only after the service's task completes.
            var grupos = await _grupoService.ObterListaDeGrupos(_relacoes);

            return GrupoProjection.ProjectListModelAsConversao(grupos);
        }
    }
}
