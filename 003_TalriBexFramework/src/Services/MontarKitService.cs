/*
 * Builds domain Kit objects from the kit list given by the app service and saves them back through
 * the Kit write repository. Each object is paired with its source Id in a Persistent.
 * MontarListaKits produces the wrapped list that SalvarListaKits accepts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Kits;
using TalriBex.Framework.Projections.Kits;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarKitService : IMontarKitService
    {
        private readonly IKitAppService _kitAppService;
        private readonly IRepositoryWrite<Kit> _kitRepositoryWrite;

        public MontarKitService(IKitAppService kitAppService,
                                    IRepositoryWrite<Kit> kitRepositoryWrite)
        {
            _kitAppService = kitAppService;
            _kitRepositoryWrite = kitRepositoryWrite;
        }

        private Kit RetornaObjetoKit(KitConversao kitConversao)
            => KitProjection.RetornaObjetoKit(kitConversao);

        public async Task<IEnumerable<Persistent<Kit>>> MontarListaKits()
        {
            var kits = await _kitAppService.ObterListaDeKits();
            IEnumerable<Persistent<Kit>> kitsDomain = Enumerable.Empty<Persistent<Kit>>();

            // The projection runs on a StartNew task, and kitsDomain is reassigned inside it and
            // read after the await.
            await Task.Factory.StartNew(() =>
            {
                // ToList makes the mapping finish on the task rather than on later enumeration.
                kitsDomain = kits.Select(Persistir).ToList();
            });

            return kitsDomain;
        }

        public async Task SalvarListaKits(IEnumerable<Persistent<Kit>> kits)
        {
            // Empty input skips the repository call.
            if (!kits.Any())
                return;

            // Only Obj is sent. The Select is passed unmaterialized, so AddAsync is the one that
            // enumerates it.
            await _kitRepositoryWrite.AddAsync(kits.Select(p => p.Obj));
        }

        private Persistent<Kit> Persistir(KitConversao kitConversao)
            => new Persistent<Kit>(kitConversao.Id, RetornaObjetoKit(kitConversao));
    }
}
