/*
 * Pairs an async build of FarmaciaPopular movimentacoes with their async save. The built
 * IEnumerable<Persistent<FarmaciaPopular>> has exactly the type the save method expects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarFarmaciaPopularService
    {
        Task<IEnumerable<Persistent<FarmaciaPopular>>> MontarListaMovimentacoesFarmaciaPopular();

        Task SalvarListaMovimentacoesFarmaciaPopular(
            IEnumerable<Persistent<FarmaciaPopular>> movimentacoesFarmaciaPopular);
    }
}
