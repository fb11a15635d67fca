/*
 * Loads shifts from the injected service and projects them to TurnoConversao using the extension
 * from the Projections.Turnos namespace, not the general Projections one.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Turnos;
using TalriBex.FrameworkG5.Projections.Turnos;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TurnoAppService : ITurnoAppService
    {
        private readonly ITurnoService _turnoService;

        public TurnoAppService(ITurnoService turnoService)
        {
            _turnoService = turnoService;
        }

        public async Task<IEnumerable<TurnoConversao>> ObterListaDeTurnos()
        {
            // Each call queries the service anew, and results are not kept.
            var turnos = await _turnoService.ObterListaDeTurnos();

            return turnos.ProjectListModelAsConversao();
        }
    }
}
