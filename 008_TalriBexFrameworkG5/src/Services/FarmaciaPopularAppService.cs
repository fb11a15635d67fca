/*
 * Retrieves the Farmacia Popular movements from the service layer and converts them into
 * FarmaciaPopularConversao models through FarmaciaPopularProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.FarmaciasPopulares;
using TalriBex.FrameworkG5.Projections.FarmaciasPopulares;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class FarmaciaPopularAppService : IFarmaciaPopularAppService
    {
        private readonly IFarmaciaPopularService _farmaciaPopularService;

        public FarmaciaPopularAppService(IFarmaciaPopularService farmaciaPopularService)
        {
            _farmaciaPopularService = farmaciaPopularService;
        }

        /// <summary>
        /// The await wraps onto a second line only for layout; the whole movement list is awaited
        /// before projection, and any service exception surfaces through the returned task.
        /// </summary>
        public async Task<IEnumerable<FarmaciaPopularConversao>> ObterListaDeMovimentacoesFarmaciaPopular()
        {
            var farmacias = await
                _farmaciaPopularService.ObterListaDeMovimentacoesFarmaciaPopular();

            return FarmaciaPopularProjection.ProjectListModelAsConversao(farmacias);
        }
    }
}
