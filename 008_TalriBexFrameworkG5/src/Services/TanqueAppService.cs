/*
 * Loads tanks from the tank service and returns them converted by TanqueProjection. Nothing is
 * cached between calls.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Tanques;
using TalriBex.FrameworkG5.Projections.Tanques;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TanqueAppService : ITanqueAppService
    {
        private readonly ITanqueService _tanqueService;

        public TanqueAppService(ITanqueService tanqueService)
        {
            _tanqueService = tanqueService;
        }

        public async Task<IEnumerable<TanqueConversao>> ObterListaDeTanques()
        {
            // Awaiting here lets any failure from the tank service propagate through the returned
            // task.
            var tanques = await _tanqueService.ObterListaDeTanques();

            return TanqueProjection.ProjectListModelAsConversao(tanques);
        }
    }
}
