/*
 * Contract for asynchronously fetching the Farmácia Popular movements as a sequence of
 * FarmaciaSolicitacao records.
 */
using TalriBex.ServiceG5.Objects.FarmaciaPopular;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IFarmaciaPopularService
    {
        Task<IEnumerable<FarmaciaSolicitacao>> ObterListaDeMovimentacoesFarmaciaPopular();
    }
}
