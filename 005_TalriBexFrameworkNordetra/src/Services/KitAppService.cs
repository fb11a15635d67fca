/*
 * Fetches kits through IKitService and maps them to KitConversao objects with KitProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Kits;
using TalriBex.FrameworkNordetra.Projections;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
{
    public class KitAppService : IKitAppService
    {
        private readonly IKitService _kitService;

        public KitAppService(IKitService kitService)
        {
            _kitService = kitService;
        }

        /// <summary>
        /// The kit service is registered as transient, so each KitAppService gets its own
        /// IKitService instance. The fetched list goes straight to the projection.
        /// </summary>
        public async Task<IEnumerable<KitConversao>> ObterListaDeKits()
        {
            var kits = await _kitService.ObterListaKits();

            return KitProjection.ProjectListModelAsConversao(kits);
        }
    }
}
