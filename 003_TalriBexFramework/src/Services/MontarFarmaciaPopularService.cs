/*
 * Loads Farmácia Popular movement records from the application service and rebuilds them as domain
 * FarmaciaPopular objects. Each object is wrapped in a Persistent holding the source record's Id.
 * The save method takes such a wrapped list and adds only the inner objects to the write
 * repository in one AddAsync call. Loading and saving share no state beyond the injected services.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.FarmaciasPopulares;
using TalriBex.Framework.Projections.FarmaciasPopulares;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarFarmaciaPopularService : IMontarFarmaciaPopularService
    {
        private readonly IFarmaciaPopularAppService _farmaciaPopularAppService;
        private readonly IRepositoryWrite<FarmaciaPopular> _farmaciaPopularRepositoryWrite;

        public MontarFarmaciaPopularService(IFarmaciaPopularAppService farmaciaPopularAppService,
            IRepositoryWrite<FarmaciaPopular> farmaciaPopularRepositoryWrite)
        {
            _farmaciaPopularAppService = farmaciaPopularAppService;
            _farmaciaPopularRepositoryWrite = farmaciaPopularRepositoryWrite;
        }

        private FarmaciaPopular RetornaObjetoFarmaciaPopular(FarmaciaPopularConversao farmaciaPopularConversao)
        {
            return FarmaciaPopularProjection.RetornaObjetoFarmaciaPopular(farmaciaPopularConversao);
        }

        public async Task<IEnumerable<Persistent<FarmaciaPopular>>> MontarListaMovimentacoesFarmaciaPopular()
        {
            var movimentacoesFarmaciaPopular = await _farmaciaPopularAppService.ObterListaDeMovimentacoesFarmaciaPopular();

            var movimentacoesFarmaciaPopularDomain = Enumerable.Empty<Persistent<FarmaciaPopular>>();

            // The conversion runs on a separate task. ToList inside the lambda makes the
            // projection run there; the awaited assignment then replaces the empty default.
            await Task.Factory.StartNew(() =>
            {
                movimentacoesFarmaciaPopularDomain = movimentacoesFarmaciaPopular.Select(farmaciaPopularConversao => new Persistent<FarmaciaPopular>(farmaciaPopularConversao.Id,
                    RetornaObjetoFarmaciaPopular(farmaciaPopularConversao))).ToList();
            });

            return movimentacoesFarmaciaPopularDomain;
        }

        public async Task SalvarListaMovimentacoesFarmaciaPopular(IEnumerable<Persistent<FarmaciaPopular>> movimentacoesFarmaciaPopular)
        {
            // With no movements the method returns at once and nothing is sent to the repository.
            if (!movimentacoesFarmaciaPopular.Any()) return;

            // The wrappers are stripped, so the Persistent Id plays no part in the save.
            await _farmaciaPopularRepositoryWrite.AddAsync(movimentacoesFarmaciaPopular.Select(g => g.Obj));
        }
    }
}
