/*
 * Loads the kit models through the kit service and maps them with KitProjection into KitConversao
 * objects, with no filtering, caching or error handling of its own.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TalriBex.Framework.AppServices.Interfaces;
    using TalriBex.Framework.Models.Cadastros.Kits;
    using TalriBex.FrameworkAdmG4.Projections;
    using TalriBex.ServiceAdmG4.Services.Interfaces;

    public class KitAppService : IKitAppService
    {
        private readonly IKitService _kitService;

        public KitAppService(IKitService kitService)
        {
            _kitService = kitService;
        }

        /// <summary>
        /// Exceptions from the service call pass straight to the caller.
        /// </summary>
        public async Task<IEnumerable<KitConversao>> ObterListaDeKits()
        {
            var modelAdmKit = await _kitService.ObterListaDeKits();

            return KitProjection.ProjectListModelAsConversao(modelAdmKit);
        }
    }
}
