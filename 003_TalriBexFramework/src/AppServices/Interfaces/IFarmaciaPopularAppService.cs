/*
 * Declares ObterListaDeMovimentacoesFarmaciaPopular, an asynchronous call returning a sequence of
 * FarmaciaPopularConversao items.
 */
using TalriBex.Framework.Models.FarmaciasPopulares;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IFarmaciaPopularAppService
    {
        Task<IEnumerable<FarmaciaPopularConversao>> ObterListaDeMovimentacoesFarmaciaPopular();
    }
}
