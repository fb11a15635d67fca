/*
 * Implements IFarmaciaPopularAppService with an already-completed task whose result is an empty
 * FarmaciaPopularConversao sequence, so the movement list is always empty and the await never
 * suspends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.FarmaciasPopulares;

namespace TalriBex.Framework.AppServices.Default
{
    public class FarmaciaPopularDefaultAppService : IFarmaciaPopularAppService
    {
        public Task<IEnumerable<FarmaciaPopularConversao>> ObterListaDeMovimentacoesFarmaciaPopular()
        {
            return Task.FromResult(Enumerable.Empty<FarmaciaPopularConversao>());
        }
    }
}
