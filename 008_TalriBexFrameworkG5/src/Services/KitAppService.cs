/*
 * Awaits the kit list from the injected service and converts it with KitProjection into
 * KitConversao objects; the constructor-supplied service is the only state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Kits;
using TalriBex.FrameworkG5.Projections.Kits;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class KitAppService : IKitAppService
    {
        private readonly IKitService _kitService;

        public KitAppService(IKitService kitService)
        {
            _kitService = kitService;
        }

        public async Task<IEnumerable<KitConversao>> ObterListaDeKits()
        {
            // Calls ObterListaKits, whose name omits the De present in this method's own name.
            var kits = await _kitService.ObterListaKits();

            var kitsProjetados = KitProjection.ProjectListModelAsConversao(kits);

            return kitsProjetados;
        }
    }
}
