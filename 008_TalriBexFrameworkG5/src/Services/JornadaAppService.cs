/*
 * Loads Jornada records from the injected service and returns them mapped by JornadaProjection
 * into JornadaConversao objects, querying the service again on each call because nothing is
 * cached.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Jornadas;
using TalriBex.FrameworkG5.Projections.Jornadas;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class JornadaAppService : IJornadaAppService
    {
        private readonly IJornadaService _jornadaService;

        public JornadaAppService(IJornadaService jornadaService)
        {
            _jornadaService = jornadaService;
        }

        public async Task<IEnumerable<JornadaConversao>> ObterListaDeJornadas()
        {
            var jornadas = await _jornadaService.ObterListaDeJornadas();

            // A faulted service task propagates from the await, so this mapping only sees a
            // completed result.
            var jornadasProjetadas = JornadaProjection.ProjectListModelAsConversao(jornadas);

            return jornadasProjetadas;
        }
    }
}
